using UnityEngine;

namespace PirateKings.Utils.PirateKingsTK2D
{
    /// <summary>
    /// What draws one tk2d sprite as a plain sprite: its atlas and its rectangle on the atlas, in
    /// texture coordinates (0 to 1).
    /// </summary>
    public class Tk2dToSpriteRenderData
    {
        public Tk2dToSpriteRenderData(Texture2D texture, Rect textureRect)
        {
            Texture = texture;
            TextureRect = textureRect;
        }

        public Texture2D Texture { get; private set; }

        public Rect TextureRect { get; private set; }

        /// <summary>
        /// A sprite of the rectangle, standing on its bottom centre; null without an atlas.
        /// </summary>
        public Sprite CreateSprite()
        {
            if (Texture == null)
            {
                return null;
            }

            var pixelRect = new Rect(TextureRect.x * Texture.width, TextureRect.y * Texture.height, TextureRect.width * Texture.width, TextureRect.height * Texture.height);
            return Sprite.Create(Texture, pixelRect, new Vector2(0.5f, 0f));
        }
    }
}
