/*
 * Holds a purchase request's values. The constructor sets all five once, and the private setters
 * stop outside code from changing them afterwards.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.Billing
{
    public class BuyProductRequest
    {
        /// <summary>
        /// The last two arguments are optional and default to empty strings, so callers that pass
        /// only the ids and trigger still get non-null values.
        /// </summary>
        public BuyProductRequest(
            string productExternalId,
            string productInernalId,
            PurchaseTriggerType trigger,
            string purchaseTriggerData = "",
            string inAppItemTypeAmount = "")
        {
            ProductExternalId = productExternalId;
            ProductInternalId = productInernalId;
            Trigger = trigger;
            PurchaseTriggerData = purchaseTriggerData;
            InAppItemTypeAmount = inAppItemTypeAmount;
        }

        public string ProductExternalId { get; private set; }
        public string ProductInternalId { get; private set; }
        public PurchaseTriggerType Trigger { get; private set; }
        public string PurchaseTriggerData { get; private set; }
        public string InAppItemTypeAmount { get; private set; }
    }
}
