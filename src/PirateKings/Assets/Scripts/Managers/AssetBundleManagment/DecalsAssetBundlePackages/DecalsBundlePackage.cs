/*
 * Declares five decal prefabs of a decals bundle, each tagged with the bundle member name it is
 * matched to. The public setters let them be assigned after construction.
 */
using UnityEngine;
using MideRel.DownloadableContent.Data;

namespace PirateKings.Assets.Scripts.Managers.AssetBundleManagment.DecalsAssetBundlePackages
{
    public class DecalsBundlePackage : AbstractBundlePackage
    {
        public DecalsBundlePackage()
            : base()
        {
        }

        [BundleMember("button")]
        public GameObject ButtonDecal
        {
            get; set;
        }

        [BundleMember("island")]
        public GameObject IslandDecal
        {
            get; set;
        }

        [BundleMember("camera")]
        public GameObject CameraDecal
        {
            get; set;
        }

        /// <summary>
        /// This member name is also "wheel", but here it holds a GameObject, whereas
        /// IslandWheelBundlePackage holds a Texture2D under that name.
        /// </summary>
        [BundleMember("wheel")]
        public GameObject WheelDecal
        {
            get; set;
        }

        [BundleMember("daily")]
        public GameObject DailyDecal
        {
            get; set;
        }
    }
}
