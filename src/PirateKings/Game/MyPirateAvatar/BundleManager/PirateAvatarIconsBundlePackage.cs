/*
 * Holds the flag, face and in-bucket textures of a pirate avatar, each tied to a bundle asset by a
 * BundleMember key.
 */
using MideRel.DownloadableContent.Data;
using UnityEngine;

namespace PirateKings.Game.MyPirateAvatar.BundleManager
{
    public class PirateAvatarIconsBundlePackage : AbstractBundlePackage
    {
        [BundleMember("pirate_avatar_flag")]
        public Texture2D PirateFlagTexture { get; set; }

        [BundleMember("pirate_avatar_face")]
        public Texture2D PirateFaceTexture { get; set; }

        [BundleMember("pirate_avatar_in_bucket")]
        public Texture2D PirateInBucketTexture { get; set; }

        /// <summary>
        /// This flag and the sprite below have no BundleMember key, so they are not among the keyed
        /// bundle assets.
        /// </summary>
        public bool IsLocalBundle { get; set; }

        public Sprite LocalPirateInBucketSprite { get; set; }
    }
}
