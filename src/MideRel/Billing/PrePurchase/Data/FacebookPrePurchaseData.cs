/*
 * Pre-purchase data carrying an item URL format string and a request id, both fixed at
 * construction and read-only afterwards.
 */
namespace MideRel.Billing.PrePurchase.Data
{
	public class FacebookPrePurchaseData : AbstructPrePurchaseData
	{
		public string ItemUrlFormat { get; private set; }
		public string RequestId { get; private set; }

		public FacebookPrePurchaseData(string itemUrlFormat, string requestId)
		{
			ItemUrlFormat = itemUrlFormat;
			RequestId = requestId;
		}
	}
}
