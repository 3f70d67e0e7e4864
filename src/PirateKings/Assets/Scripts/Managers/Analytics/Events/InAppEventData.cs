/*
 * Carries one in-app purchase step to analytics: the event type, the item, what triggered it and
 * its data, an error message and an amount string. Every value is set once by the constructor and
 * only read afterwards.
 */
namespace PirateKings.Assets.Scripts.Managers.Analytics.Events
{
    /// <summary>
    /// One step of an in-app purchase as analytics reports it.
    /// </summary>
    public class InAppEventData
    {
        /// <summary>
        /// Stores the arguments as given, without checks, so null strings stay null.
        /// </summary>
        public InAppEventData(AnalyticsManager.ComplexEventType eventType, PremiumItem premiumItem, PurchaseTriggerType trigger, string triggerData, string errorMessage, string inAppItemTypeAmount)
        {
            EventType = eventType;
            PremiumItem = premiumItem;
            Trigger = trigger;
            TriggerData = triggerData;
            ErrorMessage = errorMessage;
            InAppItemTypeAmount = inAppItemTypeAmount;
        }

        public AnalyticsManager.ComplexEventType EventType { get; private set; }
        public PremiumItem PremiumItem { get; private set; }
        public PurchaseTriggerType Trigger { get; private set; }
        public string TriggerData { get; private set; }
        public string ErrorMessage { get; private set; }
        public string InAppItemTypeAmount { get; private set; }
    }
}
