/*
 * Pairs the request that started a bundle download with the package produced for it, so a handler
 * can match a result to what was asked for. Both values are set only by the constructor.
 */
using System.Text;
using MideRel.DownloadableContent.Data;

namespace MideRel.DownloadableContent.EventArguments
{
    public class BundleDownloadedEventArgs
    {
        //------------------------------------------------------
        //Public Properties
        //------------------------------------------------------
        public BundleDownloadRequest OriginalBundleRequest { get; private set; }

        public AbstractBundlePackage BundlePackage { get; private set; }

        //------------------------------------------------------
        //Public Methods
        //------------------------------------------------------
        public BundleDownloadedEventArgs(BundleDownloadRequest originalBundleRequest, AbstractBundlePackage bundlePackage)
        {
            OriginalBundleRequest = originalBundleRequest;
            BundlePackage = bundlePackage;
        }

        public override string ToString()
        {
            var str = new StringBuilder();
            str.AppendLine("\n[BundleDownloadedEventArgs]");
            // Calls ToString on both properties, so a null request or package passed to the
            // constructor makes this throw NullReferenceException.
            str.AppendLine(OriginalBundleRequest.ToString());
            str.AppendLine(BundlePackage.ToString());
            return str.ToString();
        }
    }
}
