/*
 * Payload for a triggered promo popup: the premium item it concerns and the message text, both
 * fixed at construction.
 */
namespace PirateKings.Framework.DataTypes
{
    public class TriggeredPromoPopupData : PopupData
    {
        public TriggeredPromoPopupData(PremiumItem premiumItem, string messageText)
        {
            PremiumItem = premiumItem;
            MessageText = messageText;
        }

        public PremiumItem PremiumItem { get; private set; }
        public string MessageText { get; private set; }
    }
}
