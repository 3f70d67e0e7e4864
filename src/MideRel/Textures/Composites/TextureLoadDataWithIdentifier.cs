using UnityEngine;

namespace MideRel.Textures.Composites
{
	/// <summary>
	/// Same as TextureLoadData but carries the caller's identifier, so a result can be matched to
	/// its request when several loads are in flight.
	/// </summary>
	public class TextureLoadDataWithIdentifier
	{
		public TextureLoadDataWithIdentifier (object identifier, bool didLoad, Texture2D texture)
		{
			Identifier = identifier;
			DidLoad = didLoad;
			Texture = texture;
		}
		
		#region Instance Properties
		/// <summary>
		/// Stored as given, neither checked nor copied; any object the caller uses as a key.
		/// </summary>
		public object Identifier { get; private set; }

		public bool DidLoad { get; private set; }
		
		/// <summary>
		/// The LoadedTexture will only be provided if the DidLoad property returns True
		/// </summary>
		public Texture2D Texture { get; private set; }
		#endregion
	}
}
