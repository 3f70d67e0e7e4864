/*
 * Fills the view on each enable with the message text from the popup data and a price the shop
 * formats for the premium item's external id. Buy builds one purchase request from that item: its
 * external id, its ID, and the promo-popup trigger.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Services.Billing;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Buying starts the purchase of the offered package through the shop and closes the popup.
    /// </summary>
    public class TriggeredPromoPopupMediator : BasePopupMediator<TriggeredPromoPopupData>
    {
        [Inject] public TriggeredPromoPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            // The price is read from the shop when the popup is enabled, by external id; it is not
            // carried in the popup data.
            View.InitializeView(PopupData.MessageText, Shop.GetFormattedPriceByExternalId(PopupData.PremiumItem.ExternalId));
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Remove-then-add keeps exactly one subscription per event, even if this method runs
            // more than once.
            View.BuyButtonClicked -= ViewOnBuyButtonClicked;
            View.BuyButtonClicked += ViewOnBuyButtonClicked;
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            View.CloseButtonClicked += ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.BuyButtonClicked -= ViewOnBuyButtonClicked;
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
        }

        private bool AndroidInputManagerOnClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void ViewOnCloseButtonClicked()
        {
            CloseView(View);
        }

        private void ViewOnBuyButtonClicked()
        {
            PremiumItem premiumItem = PopupData.PremiumItem;
            // The popup closes right after BuyProduct is called; nothing in this mediator waits
            // for the purchase outcome.
            Shop.BuyProduct(new BuyProductRequest(premiumItem.ExternalId, premiumItem.ID, PurchaseTriggerType.PromoPopup));
            CloseView(View);
        }
    }
}
