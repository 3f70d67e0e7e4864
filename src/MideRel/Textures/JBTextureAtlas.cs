using UnityEngine;

namespace MideRel.Textures
{
    /// <summary>
    /// Several pictures packed in one texture.
    /// </summary>
    public class JBTextureAtlas
    {
        public JBTextureAtlas(Texture2D texture)
        {
            Texture = texture;
        }

        public Texture2D Texture { get; private set; }
    }
}
