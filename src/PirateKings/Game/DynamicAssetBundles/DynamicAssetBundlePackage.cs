namespace PirateKings.Game.DynamicAssetBundles
{
    /// <summary>
    /// Base of the packages read from a downloaded bundle by member name: each property marked with
    /// BundleMember holds the bundle's asset of that name.
    /// </summary>
    public abstract class DynamicAssetBundlePackage
    {
    }
}
