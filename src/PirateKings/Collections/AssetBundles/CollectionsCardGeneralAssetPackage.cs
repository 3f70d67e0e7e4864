/*
 * Declares a downloadable package whose CardGeneralAssetBundle property carries a BundleMember
 * attribute naming "CardGeneralAssetBundle".
 */
using PirateKings.Game.DynamicAssetBundles;

namespace PirateKings.Collections.AssetBundles
{
    public class CollectionsCardGeneralAssetPackage : DynamicAssetBundlePackage
    {
        [MideRel.DownloadableContent.Data.BundleMember("CardGeneralAssetBundle")]
        public CardGeneralAssetBundle CardGeneralAssetBundle { get; set; }
    }
}
