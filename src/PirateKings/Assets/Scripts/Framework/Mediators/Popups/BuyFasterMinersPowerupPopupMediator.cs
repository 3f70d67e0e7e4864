/*
 * Fills the view with the miners-speed powerup's multiplier and store price on each enable. Buy
 * dispatches a purchase signal. The outcome comes back later through the powerups event bus, not
 * from the click itself. The Buy button stays disabled from the click until the matching
 * PurchaseEnded event, so only one purchase can be pending from this popup.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Assets.Scripts.Framework.Signals.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Billing;
using PirateKings.Game.Events;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Buy asks for the faster-miners powerup and waits for the purchase: a paid one closes the
    /// popup, an unpaid one lets the player try again. Close or the back button only closes it.
    /// </summary>
    public class BuyFasterMinersPowerupPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public BuyFasterMinersPowerupPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IPowerupManager PowerupManager { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }
        [Inject] public IPowerupsEventBus PowerupsEventBus { get; set; }
        [Inject] public BuyPowerupButtonClickSignal BuyPowerupButtonClickSignal { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.BuyButtonClicked += OnBuyButtonClicked;
            View.CloseButtonClicked += OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
            PowerupsEventBus.PurchaseEnded += OnPurchaseEnded;
            // Reset on every enable. OnDisabled unsubscribes from PurchaseEnded, so a popup closed
            // while a purchase was pending would otherwise reopen with the button still disabled.
            View.SetBuyButtonInteractable(true);
            ShowPowerup();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.BuyButtonClicked -= OnBuyButtonClicked;
            View.CloseButtonClicked -= OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
            PowerupsEventBus.PurchaseEnded -= OnPurchaseEnded;
        }

        private void ShowPowerup()
        {
            // If the manager returns no miners-speed powerup, nothing is set and the view keeps
            // whatever multiplier and price it already shows.
            var powerup = PowerupManager.GetPowerupImmediate<MinersSpeedPowerup>(PowerupType.MinersSpeed);
            if (powerup == null)
            {
                return;
            }

            View.SetMultiplier(powerup.Multiplier);
            // The powerup's internal premium item id is translated to the store's external id.
            // When no mapping exists, the price and currency are left unset.
            string externalId = Shop.GetExternalIdByInternalId(powerup.PremiumItemId);
            if (externalId != null)
            {
                View.SetPrice(Shop.GetFormattedPriceByExternalId(externalId), Shop.GetCurrencyCodeByExternalId(externalId));
            }
        }

        private void OnBuyButtonClicked()
        {
            // Stays disabled until OnPurchaseEnded reports a miners-speed result.
            View.SetBuyButtonInteractable(false);
            BuyPowerupButtonClickSignal.Dispatch(new BuyPowerupButtonClickSignalData
            {
                PowerupType = PowerupType.MinersSpeed,
                PowerupIcon = View.Icon,
                PurchaseTriggerType = PurchaseTriggerType.Powerups
            });
        }

        private void OnPurchaseEnded(PowerupType type, bool isPaid)
        {
            // The bus carries results for every powerup type. Results for other types return here
            // and leave the button state unchanged.
            if (type != PowerupType.MinersSpeed)
            {
                return;
            }

            // Re-enabled for paid and unpaid results alike. Only a paid result closes the popup;
            // an unpaid one leaves it open for another try.
            View.SetBuyButtonInteractable(true);
            if (isPaid)
            {
                CloseView(View);
            }
        }

        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnCloseButtonClicked()
        {
            CloseView(View);
        }
    }
}
