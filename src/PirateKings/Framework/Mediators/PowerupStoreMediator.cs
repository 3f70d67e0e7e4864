/*
 * Fills the powerup store once the data manager's Load promise resolves. For each store type whose
 * data is a TimedPowerup, it adds an item view, sets the icon and price, and records the item in
 * _items. Activation and stop events look the item up there and switch it between a running clock
 * and its buy state. Closing hides the view and dispatches PopupClosedSignal for the powerups
 * store.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services.Billing;
using PirateKings.Framework.Signals.Popups;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Lists the timed powerups the store sells, each with its price, running clock while active,
    /// and buy button otherwise. Closing tells the popups the store closed.
    /// </summary>
    public class PowerupStoreMediator : Mediator
    {
        /// <summary>
        /// Only these types, in this order, get store items. Any other powerup the data manager
        /// holds is never listed.
        /// </summary>
        private static readonly PowerupType[] StoreTypes = { PowerupType.CashMultiplier, PowerupType.SpinCap, PowerupType.SpinRegeneration };

        /// <summary>
        /// Items by type. ShowState acts only on types found here, and ShowItems checks it first,
        /// so a second load adds no duplicate items.
        /// </summary>
        private readonly Dictionary<PowerupType, PowerupStoreItemView> _items = new Dictionary<PowerupType, PowerupStoreItemView>();

        [Inject] public PowerupStoreView View { get; set; }
        [Inject] public PowerupDataManager DataManager { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }
        [Inject] public PopupClosedSignal PopupClosedSignal { get; set; }

        public override void OnRegister()
        {
            View.CloseClicked += OnCloseClicked;
            // Subscribing before loading means events that arrive during the load reach ShowState
            // but are skipped until their item exists. ShowItems then applies the current state
            // itself.
            DataManager.PowerupActivated += ShowState;
            DataManager.PowerupStopped += ShowState;
            DataManager.Load().Then(ShowItems);
        }

        public override void OnRemove()
        {
            View.CloseClicked -= OnCloseClicked;
            DataManager.PowerupActivated -= ShowState;
            DataManager.PowerupStopped -= ShowState;
        }

        private void ShowItems()
        {
            var icons = new PowerupIconsData(View.Icons);
            foreach (PowerupType type in StoreTypes)
            {
                var powerup = DataManager.Get(type) as TimedPowerup;
                // A type whose data is missing or not a TimedPowerup gets no item and so never
                // reacts to events.
                if (powerup == null || _items.ContainsKey(type))
                {
                    continue;
                }

                PowerupStoreItemView item = View.AddItem(type);
                item.SetView(powerup, icons.GetIcon(type));
                ShowPrice(item, powerup);
                _items[type] = item;
                ShowState(type);
            }
        }

        private void ShowPrice(PowerupStoreItemView item, PowerupBase powerup)
        {
            PremiumItem premiumItem = Shop.GetPremiumItemByInternalId(powerup.PremiumItemId);
            if (premiumItem == null)
            {
                // Without a matching premium item, the item's price is left unset.
                return;
            }

            item.SetItemPrice(Shop.GetFormattedPriceByExternalId(premiumItem.ExternalId), Shop.GetCurrencyCodeByExternalId(premiumItem.ExternalId), premiumItem);
        }

        private void ShowState(PowerupType type)
        {
            PowerupStoreItemView item;
            var powerup = DataManager.Get(type) as TimedPowerup;
            if (!_items.TryGetValue(type, out item) || powerup == null)
            {
                return;
            }

            if (powerup.IsActive)
            {
                item.StartPowerup(powerup.RemainingSeconds, powerup.DurationInSeconds);
            }
            else
            {
                item.StopPowerup();
            }
        }

        private void OnCloseClicked()
        {
            View.Close();
            PopupClosedSignal.Dispatch(PopupNamesType.PowerupsStore);
        }
    }
}
