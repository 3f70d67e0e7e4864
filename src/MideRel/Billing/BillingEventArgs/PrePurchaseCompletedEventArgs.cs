/*
 * Wraps one pre-purchase data object for an event and prints it under a header line.
 */
using MideRel.Billing.PrePurchase.Data;
using System.Text;

namespace MideRel.Billing.BillingEventArgs
{
    public class PrePurchaseCompletedEventArgs
    {
        public PrePurchaseCompletedEventArgs(AbstructPrePurchaseData prePurchaseData)
        {
            this.PrePurchaseData = prePurchaseData;
        }

        public AbstructPrePurchaseData PrePurchaseData { get; private set; }


        public override string ToString()
        {
            StringBuilder eventArgsStatus = new StringBuilder();
            eventArgsStatus.AppendLine("[PrePurchaseCompletedEventArgs]");
            // Calls the data's own ToString, so PrePurchaseData must not be null when this is
            // formatted.
            eventArgsStatus.AppendLine(this.PrePurchaseData.ToString());

            return eventArgsStatus.ToString();
        }
    }
}
