using MideRel;
using PirateKings.Game.MyPirateAvatar.DataTypes;
using RSG;
using UnityEngine;

namespace PirateKings.Utils
{
    /// <summary>
    /// A player's picture: the Facebook picture for a player with a Facebook id, else (or when it
    /// does not load) the face of the player's pirate avatar, the default avatar for an unknown one.
    /// </summary>
    public static class ProfileImageHelper
    {
        public static IPromise<ProfileImageData> GetProfileImage(string fbId, string pirateAvatarId)
        {
            var promise = new Promise<ProfileImageData>();
            if (string.IsNullOrEmpty(fbId) || fbId == "0")
            {
                ResolveWithAvatar(promise, pirateAvatarId);
                return promise;
            }

            JellyServiceLocator.PirateKingsFacebook.LoadProfilePictureForScopedId(fbId, textureData =>
            {
                if (textureData.DidLoad)
                {
                    Texture2D texture = textureData.Texture;
                    Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    promise.Resolve(new ProfileImageData(sprite));
                }
                else
                {
                    ResolveWithAvatar(promise, pirateAvatarId);
                }
            });
            return promise;
        }

        private static void ResolveWithAvatar(Promise<ProfileImageData> promise, string pirateAvatarId)
        {
            var inventory = JellyServiceLocator.PirateAvatarsInventory;
            if (!inventory.IsAvatarExists(pirateAvatarId))
            {
                pirateAvatarId = inventory.DefaultPirateAvatarId;
            }

            PirateAvatar pirateAvatar = inventory[pirateAvatarId];
            pirateAvatar.GetIconsVisualDataAsync((callResult, icons) => promise.Resolve(new ProfileImageData(icons.PirateFaceSprite)));
        }
    }
}
