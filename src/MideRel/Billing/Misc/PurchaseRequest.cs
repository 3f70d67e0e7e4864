/*
 * Holds the product id and free-form extra data for one purchase, both set once in the constructor
 * and read-only afterwards.
 */
namespace MideRel.Billing.Misc
{
	public class PurchaseRequest
	{
		public string ProductId { get; private set; }
		public string ExtraData  { get; private set; }

		public PurchaseRequest(string productId, string extraData)
		{
			ExtraData  = extraData ;
			ProductId = productId;
		}
	}
}
