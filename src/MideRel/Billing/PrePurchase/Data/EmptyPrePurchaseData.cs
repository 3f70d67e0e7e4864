/*
 * Adds no data; one shared static instance serves callers that have no pre-purchase data.
 */
namespace MideRel.Billing.PrePurchase.Data
{
	public class EmptyPrePurchaseData : AbstructPrePurchaseData
	{
		public static readonly EmptyPrePurchaseData EmptyData = new EmptyPrePurchaseData();
	}
}
