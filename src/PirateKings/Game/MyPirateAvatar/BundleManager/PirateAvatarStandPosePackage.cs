/*
 * Holds one standing-pose sprite of a pirate avatar, tied to its bundle asset by the
 * pirate_avatar_stand key.
 */
using MideRel.DownloadableContent.Data;
using UnityEngine;

namespace PirateKings.Game.MyPirateAvatar.BundleManager
{
    public class PirateAvatarStandPosePackage : AbstractBundlePackage
    {
        [BundleMember("pirate_avatar_stand")]
        public Sprite PirateStandPoseSprite { get; set; }
    }
}
