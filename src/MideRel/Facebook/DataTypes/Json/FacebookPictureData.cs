/*
 * Serializable Newtonsoft.Json model for a picture entry, mapping the is_silhouette and url keys
 * onto properties.
 */
using System;
using Newtonsoft.Json;

namespace MideRel.Facebook.DataTypes.Json
{
	[Serializable]
	public class FacebookPictureData
	{
		[JsonProperty(PropertyName = "is_silhouette")]
		public bool IsSilhouette { get; set; }

		[JsonProperty(PropertyName = "url")]
		public string Url { get; set; }
	}
}
