/*
 * Declares a downloadable package whose PackAssetBundle property carries a BundleMember attribute
 * naming "PackAssetBundle".
 */
using PirateKings.Game.DynamicAssetBundles;

namespace PirateKings.Collections.AssetBundles
{
    public class CollectionsPackAssetPackage : DynamicAssetBundlePackage
    {
        [MideRel.DownloadableContent.Data.BundleMember("PackAssetBundle")]
        public PackAssetBundle PackAssetBundle { get; set; }
    }
}
