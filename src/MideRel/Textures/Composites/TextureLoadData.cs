using UnityEngine;

namespace MideRel.Textures.Composites
{
	/// <summary>
	/// Result of loading a single texture; read Texture only after checking DidLoad.
	/// </summary>
	public class TextureLoadData
	{
		public TextureLoadData (bool didLoad, Texture2D texture)
		{
			DidLoad = didLoad;
			Texture = texture;
		}

		#region Instance properties
		public bool DidLoad { get; private set; }

		/// <summary>
		/// The Texture will only be provided if the DidLoad property returns True
		/// </summary>
		public Texture2D Texture { get; private set; }
		#endregion
	}
}
