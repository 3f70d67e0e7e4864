/*
 * Groups the assets of a whole pirate avatar character: a parts atlas texture, a material, a Spine
 * animation controller and a prefab. Each property is tied to a bundle asset by its BundleMember
 * key.
 */
using MideRel.DownloadableContent.Data;
using UnityEngine;

namespace PirateKings.Game.MyPirateAvatar.BundleManager
{
    public class PirateAvatarCharacterBundlePackage : AbstractBundlePackage
    {
        [BundleMember("pirarte_avatar_parts_atlas")]
        public Texture2D PirateCharacterTexture { get; set; }

        [BundleMember("pirate_avatar_material")]
        public Material PirateCharacterMaterial { get; set; }

        [BundleMember("pirate_avatar_animation_controller")]
        public UnityEngine.Object PirateCharacterSpineAnimationController { get; set; }

        [BundleMember("pirate_avatar_prefab")]
        public UnityEngine.Object PirateCharacterPrefab { get; set; }
    }
}
