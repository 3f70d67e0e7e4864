using UnityEngine;

namespace MideRel.Textures.Composites
{
	/// <summary>
	/// Data to be used by the callback / delegate / Action of the LoadDendity Texture as Bundle
	/// </summary>
	public class TexturesLoadData
	{
		/// <summary>
		/// The two arrays are kept as given and are expected to line up by index, so DidLoad[i]
		/// tells whether Textures[i] holds a loaded texture. Their lengths are not checked against
		/// each other.
		/// </summary>
		public TexturesLoadData (bool[] didLoad, Texture2D[] textures)
		{
			DidLoad = didLoad;
			this.Textures = textures;
		}
		
		/// <summary>
		/// If True, the texture was fetched from resource with success.
		/// </summary>
		public bool[] DidLoad { get; private set; }

		/// <summary>
		/// The Texture will only be provided if the DidLoad property returns one of the items as "True".
		/// </summary>
		public Texture2D[] Textures { get; private set; }
	}
}
