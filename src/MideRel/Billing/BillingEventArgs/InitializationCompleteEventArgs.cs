/*
 * Carries a billing initialization outcome, a success flag and an error message fixed at
 * construction, and formats them as multi-line text.
 */
using System.Text;

namespace MideRel.Billing.BillingEventArgs
{
    public class InitializationCompleteEventArgs
    {
        /// <summary>
        /// The error message defaults to an empty string, so a successful result needs only the
        /// flag.
        /// </summary>
        public InitializationCompleteEventArgs(bool isInitializedSuccessfully, string initializationErrorMessage = "")
        {
            this.IsInitializedSuccessfully = isInitializedSuccessfully;
            this.InitializationErrorMessage = initializationErrorMessage;
        }


        public bool IsInitializedSuccessfully { get; private set; }

        public string InitializationErrorMessage { get; private set; }


        public override string ToString()
        {
            StringBuilder eventArgsStatus = new StringBuilder();
            // The leading newline starts the block on its own line when it is appended after other
            // text.
            eventArgsStatus.AppendLine("\n[InitializationCompleteEventArgs]");
            eventArgsStatus.AppendLine("IsUpdatedSuccessfully: " + this.IsInitializedSuccessfully);
            eventArgsStatus.AppendLine("initializationErrorMessage: " + this.InitializationErrorMessage);

            return eventArgsStatus.ToString();
        }
    }
}
