namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// Names one art bundle: its id and the version to download.
    /// </summary>
    public class AssetBundleData
    {
        public AssetBundleData(string id, int version)
        {
            Id = id;
            Version = version;
        }

        public string Id { get; private set; }
        public int Version { get; private set; }
    }
}
