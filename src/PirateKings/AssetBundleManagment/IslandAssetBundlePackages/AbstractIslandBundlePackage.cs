using MideRel.DownloadableContent.Data;

namespace PirateKings.AssetBundleManagment.IslandAssetBundlePackages
{
    /// <summary>
    /// Base of the packages filled from an island's bundle.
    /// </summary>
    public abstract class AbstractIslandBundlePackage : AbstractBundlePackage
    {
    }
}
