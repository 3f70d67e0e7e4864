/*
 * Empty base type for store-specific data passed to PurchaseProduct alongside a PurchaseRequest.
 */
namespace MideRel.Billing.PrePurchase.Data
{
	public abstract class AbstructPrePurchaseData
	{
	}
}
