/*
 * Declares the wheel skin and decal textures of an island bundle package, each tagged with the
 * bundle member name it is matched to.
 */
using UnityEngine;
using MideRel.DownloadableContent.Data;

namespace PirateKings.AssetBundleManagment.IslandAssetBundlePackages
{
    public class IslandWheelBundlePackage : AbstractIslandBundlePackage
    {
        public IslandWheelBundlePackage()
            : base()
        {
        }

        [BundleMember("decals")]
        public Texture2D WheelDecals
        {
            get; set;
        }

        [BundleMember("wheel")]
        public Texture2D WheelSkin
        {
            get; set;
        }
    }
}
