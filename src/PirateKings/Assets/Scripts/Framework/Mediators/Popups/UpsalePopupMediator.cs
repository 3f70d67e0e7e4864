/*
 * Compares two products from the popup data. On each enable, the view gets the upsale product's
 * formatted price and the original product's formatted price. Buy sends a single purchase request
 * to the shop, tagged with the premium-store trigger.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Services.Billing;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Buying starts the purchase of the upsale package through the shop and closes the popup.
    /// </summary>
    public class UpsalePopupMediator : BasePopupMediator<UpsalePopupData>
    {
        [Inject] public UpsalePopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            // Both prices come preformatted from the popup data; the shop is not asked for them
            // here.
            View.InitializeView(PopupData.UpsaleProduct.FormattedPrice, PopupData.OriginalProduct.FormattedPrice);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Removing before adding keeps one subscription per event, however often this method
            // runs.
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
            // The request's first id comes from UpsaleProduct and its second from UpsaleItem;
            // OriginalProduct is used only for display. The popup closes without waiting for the
            // purchase.
            Shop.BuyProduct(new BuyProductRequest(PopupData.UpsaleProduct.ID, PopupData.UpsaleItem.ID, PurchaseTriggerType.PremiumStore));
            CloseView(View);
        }
    }
}
