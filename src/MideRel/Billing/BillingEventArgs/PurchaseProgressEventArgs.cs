/*
 * Describes one step of a purchase: the progress state, the product involved and an optional error
 * message, fixed at construction and printed as a multi-line block for logging.
 */
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;
using System.Text;

namespace MideRel.Billing.BillingEventArgs
{
    public class PurchaseProgressEventArgs
    {
        /// <summary>
        /// errorMessage defaults to an empty string, so callers can leave it out.
        /// </summary>
        public PurchaseProgressEventArgs(PurchaseProgressStateType progressState, TransactionProduct transactionProduct, string errorMessage = "")
        {
            this.ProgressState = progressState;
            this.TransactionProduct = transactionProduct;
            this.ErrorMessage = errorMessage;
        }


        public PurchaseProgressStateType ProgressState { get; private set; }
        public TransactionProduct TransactionProduct { get; private set; }
        public string ErrorMessage { get; private set; }


        public override string ToString()
        {
            StringBuilder eventArgsStatus = new StringBuilder();
            eventArgsStatus.AppendLine("\n[PurchaseProgressEventArgs]");
            eventArgsStatus.AppendLine("ProgressState = " + this.ProgressState);
            // TransactionProduct is formatted directly, so it must not be null when ToString runs.
            eventArgsStatus.AppendLine(this.TransactionProduct.ToString());
            eventArgsStatus.AppendLine("ErrorMessage = " + this.ErrorMessage);

            return eventArgsStatus.ToString();
        }
    }
}
