/*
 * Binds one claim-bar view at a time and switches it among three looks, based on the miners-speed
 * powerup. Decorate first drops any earlier binding. If the login variables turn powerups off, it
 * hides the purchase button and subscribes to nothing. Otherwise it listens for the view's
 * purchase click and for cash-rate changes, loads the powerup data and then draws the state.
 * Undecorate drops both subscriptions and clears the view, so callbacks that arrive late find no
 * view and return.
 */
using Assets.Scripts.Web_Service;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.GUI.Popups;

namespace PirateKings.GUI
{
    /// <summary>
    /// Adds the faster-miners powerup to the claim progress bar: while it runs the bar shows the
    /// powered-up fill and the miners' multiplier; otherwise its purchase button opens the
    /// faster-miners popup. With powerups off the button stays hidden.
    /// </summary>
    public class ClaimProgressBarPowerupDecorator
    {
        /// <summary>
        /// Set by Decorate and cleared by Undecorate; ShowPowerupState checks it because the load
        /// promise can resolve after Undecorate.
        /// </summary>
        private ClaimProgressBarView _view;

        [Inject] public PowerupDataManager DataManager { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }

        public void Decorate(ClaimProgressBarView view)
        {
            // Unbinding first keeps a second Decorate call from leaving the handlers subscribed
            // twice or pointed at the old view.
            Undecorate();
            _view = view;
            if (!LoginResponseContainer.LoginResponse.Variables.powerups_enabled)
            {
                _view.TurnOffPurchaseButton();
                return;
            }

            _view.PurchasePowerupButtonClicked += OnPurchasePowerupButtonClicked;
            CompletedIslandsDataManager.CashRateUpdated += OnCashRateUpdated;
            // The state is drawn only once the data has loaded; until then the view keeps whatever
            // look it already had.
            DataManager.Load().Then(ShowPowerupState);
        }

        public void Undecorate()
        {
            if (_view == null)
            {
                return;
            }

            _view.PurchasePowerupButtonClicked -= OnPurchasePowerupButtonClicked;
            CompletedIslandsDataManager.CashRateUpdated -= OnCashRateUpdated;
            _view = null;
        }

        private MinersSpeedPowerup MinersSpeedPowerup
        {
            // Null when the data manager holds no miners-speed entry or holds one of another type;
            // callers treat null as no powerup to offer.
            get { return DataManager.Get(PowerupType.MinersSpeed) as MinersSpeedPowerup; }
        }

        private void OnCashRateUpdated()
        {
            MinersSpeedPowerup powerup = MinersSpeedPowerup;
            // With no active powerup this only redraws. With one active, the purchase button first
            // animates away; then the pickaxe effect plays and the bar takes its powered-up look.
            if (powerup == null || !powerup.IsActive)
            {
                ShowPowerupState();
                return;
            }

            // The view is copied to a local because the animation callback can run after
            // Undecorate has cleared _view; the effect still plays on that view, and
            // ShowPowerupState then returns early.
            ClaimProgressBarView view = _view;
            view.HidePurchaseButtonWithAnimation(() =>
            {
                view.PlayPickAxeExplosionEffect();
                ShowPowerupState();
            });
        }

        private void ShowPowerupState()
        {
            MinersSpeedPowerup powerup = MinersSpeedPowerup;
            if (_view == null)
            {
                return;
            }

            // Active powerup gives the powered bar with its multiplier and no button. A present
            // but inactive powerup gives the plain bar with the purchase button. No powerup gives
            // the plain bar and no button.
            if (powerup != null && powerup.IsActive)
            {
                _view.TurnOffPurchaseButton();
                _view.TurnPoweredUpProgressBarOn();
                _view.SetMultiplierText(powerup.Multiplier);
                return;
            }

            _view.TurnNonPoweredUpProgressBarOn();
            if (powerup != null)
            {
                _view.TurnOnPurchasePowerupButton();
            }
            else
            {
                _view.TurnOffPurchaseButton();
            }
        }

        private void OnPurchasePowerupButtonClicked()
        {
            PopupManager.ShowPopup(PopupNamesType.BuyFasterMiners);
        }
    }
}
