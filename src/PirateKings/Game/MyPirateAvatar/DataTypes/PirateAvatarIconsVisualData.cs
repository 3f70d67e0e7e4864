using UnityEngine;

namespace PirateKings.Game.MyPirateAvatar.DataTypes
{
    /// <summary>
    /// The pictures that stand for an avatar in lists and on islands: its flag and its face.
    /// </summary>
    public class PirateAvatarIconsVisualData
    {
        public PirateAvatarIconsVisualData(Texture2D pirateFlagTexture, Sprite pirateFaceSprite)
        {
            PirateFlagTexture = pirateFlagTexture;
            PirateFaceSprite = pirateFaceSprite;
        }

        public Texture2D PirateFlagTexture { get; private set; }
        public Sprite PirateFaceSprite { get; private set; }
    }
}
