namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// The asset bundle being downloaded, as the downloading signal hands it on.
    /// </summary>
    public class DownloadingBundleInfo
    {
    }
}
