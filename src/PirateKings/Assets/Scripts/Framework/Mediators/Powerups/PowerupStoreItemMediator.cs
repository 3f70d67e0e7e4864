/*
 * Turns a store item's buy click into a BuyPowerupButtonClickSignal, subscribing on register and
 * unsubscribing on removal.
 */
using PirateKings.Assets.Scripts.Framework.Signals.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Powerups
{
    /// <summary>
    /// The item's buy button asks for its powerup to be bought from the powerups store.
    /// </summary>
    public class PowerupStoreItemMediator : Mediator
    {
        [Inject] public PowerupStoreItemView View { get; set; }
        [Inject] public BuyPowerupButtonClickSignal BuyPowerupButtonClickSignal { get; set; }

        public override void OnRegister()
        {
            View.BuyButtonClicked += ViewOnBuyButtonClicked;
        }

        public override void OnRemove()
        {
            View.BuyButtonClicked -= ViewOnBuyButtonClicked;
        }

        private void ViewOnBuyButtonClicked()
        {
            // Type and icon are read from the view at click time, and the trigger type marks the
            // purchase as started from the powerups store.
            BuyPowerupButtonClickSignal.Dispatch(new BuyPowerupButtonClickSignalData
            {
                PowerupType = View.PowerupType,
                PowerupIcon = View.Icon,
                PurchaseTriggerType = PurchaseTriggerType.Powerups
            });
        }
    }
}
