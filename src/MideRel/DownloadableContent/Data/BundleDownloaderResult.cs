/*
 * Holds the outcome of one bundle download: the success flag, error text, timeout flag, the loaded
 * AssetBundle and an auto-populate flag. All five are set only by the constructor, because the
 * setters are private, so a consumer reads one fixed snapshot.
 */
using System.Text;
using UnityEngine;

namespace MideRel.DownloadableContent.Data
{
    public class BundleDownloaderResult
    {
        //------------------------------------------------------
        //Public Properties
        //------------------------------------------------------
        public bool IsSuccessful { get; private set; }

        public string Error { get; private set; }

        public bool IsTimedout { get; private set; }

        public AssetBundle AssetBundle { get; private set; }

        public bool AutoPopulate { get; private set; }

        //------------------------------------------------------
        //Public Methods
        //------------------------------------------------------
        public BundleDownloaderResult(bool isSuccessful, string error, bool isTimedout, AssetBundle assetBundle, bool autoPopulate)
        {
            IsSuccessful = isSuccessful;
            Error = error;
            IsTimedout = isTimedout;
            AssetBundle = assetBundle;
            AutoPopulate = autoPopulate;
        }

        public override string ToString()
        {
            var str = new StringBuilder();
            // The leading newline starts the block on its own line. Only the success flag and the
            // error text are printed; the timeout flag, bundle and auto-populate flag do not
            // appear.
            str.AppendLine("\n[BundleDownloaderResult]");
            str.AppendLine("IsSuccessful: " + IsSuccessful);
            str.AppendLine("Error: " + Error);
            return str.ToString();
        }
    }
}
