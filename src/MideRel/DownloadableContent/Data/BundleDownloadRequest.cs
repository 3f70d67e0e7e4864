/*
 * Wraps one bundle's download parameters and formats them as a multi-line block for logs.
 */
using System.Text;

namespace MideRel.DownloadableContent.Data
{
    /// <summary>
    /// One request to download a bundle into a package.
    /// </summary>
    public class BundleDownloadRequest
    {
        public BundleDownloadRequest(BundleDownloadParams downloadParams)
        {
            DownloadParams = downloadParams;
        }

        public BundleDownloadParams DownloadParams { get; private set; }

        /// <summary>
        /// Starts with a newline so the block begins on its own line inside a longer log message.
        /// DownloadParams must be set, because every line reads from it.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            str.AppendLine("\n[BundleDownloadRequest]");
            str.AppendLine("BundleName: " + DownloadParams.BundleName);
            str.AppendLine("Url: " + DownloadParams.Url);
            str.AppendLine("BundleVersion: " + DownloadParams.BundleVersion);
            return str.ToString();
        }
    }
}
