/*
 * Carries one download progress value for a progress notification. The value is stored exactly as
 * passed, with no clamping or rounding, so the caller decides its range.
 */
using System.Text;

namespace MideRel.DownloadableContent.EventArguments
{
    public class DownloadProgressEventArgs
    {
        //------------------------------------------------------
        //Public Properties
        //------------------------------------------------------
        public float DownloadProgress { get; private set; }

        //------------------------------------------------------
        //Public Methods
        //------------------------------------------------------
        public DownloadProgressEventArgs(float downloadProgress)
        {
            DownloadProgress = downloadProgress;
        }

        /// <summary>
        /// The float is printed with the current culture's default formatting.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            str.AppendLine("\n[DownloadProgressEventArgs]");
            str.AppendLine("DownloadProgress: " + DownloadProgress);
            return str.ToString();
        }
    }
}
