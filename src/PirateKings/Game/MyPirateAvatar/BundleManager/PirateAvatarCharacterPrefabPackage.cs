/*
 * Holds only the material and prefab of a pirate avatar character, under the same BundleMember
 * keys the full character package uses for them.
 */
using MideRel.DownloadableContent.Data;
using UnityEngine;

namespace PirateKings.Game.MyPirateAvatar.BundleManager
{
    public class PirateAvatarCharacterPrefabPackage : AbstractBundlePackage
    {
        [BundleMember("pirate_avatar_material")]
        public Material PirateCharacterMaterial { get; set; }

        [BundleMember("pirate_avatar_prefab")]
        public UnityEngine.Object PirateCharacterPrefab { get; set; }
    }
}
