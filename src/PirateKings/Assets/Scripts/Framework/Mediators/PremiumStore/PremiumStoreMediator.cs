/*
 * Fills the premium store view and handles its purchases. Each time the top wood bar opens with
 * the premium store as its last content, the shop's premium items become pairs of ID and price for
 * the view. A buy click turns the item's internal ID into a purchase request.
 */
using System.Collections.Generic;
using System.Linq;
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Framework.Views.PremiumStore;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Framework.Services.Billing;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.PremiumStore
{
    /// <summary>
    /// Lists the shop's packages when the top wood bar opens on the store, and buys the one the
    /// player picks through the shop.
    /// </summary>
    public class PremiumStoreMediator : Mediator
    {
        [Inject] public PremiumStoreView View { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }

        public override void OnRegister()
        {
            View.BuyClicked += OnBuyClicked;
            TopWoodBar.ViewStateChanged += OnTopWoodBarViewStateChanged;
        }

        public override void OnRemove()
        {
            View.BuyClicked -= OnBuyClicked;
            TopWoodBar.ViewStateChanged -= OnTopWoodBarViewStateChanged;
        }

        private void OnTopWoodBarViewStateChanged(TopWoodBarViewState state)
        {
            // Other states, and openings for other content, leave the list as it is.
            if (state == TopWoodBarViewState.Open && TopWoodBar.LastContentType == TopWoodBarContentType.PremiumStore)
            {
                // Each pair is the item's ID and the price the shop formats for its external ID,
                // in the handler's item order.
                List<KeyValuePair<string, string>> packages = Shop.PremiumItemsHandler.Items
                    .Select(item => new KeyValuePair<string, string>(item.ID, Shop.GetFormattedPriceByExternalId(item.ExternalId)))
                    .ToList();
                View.SetItems(packages);
            }
        }

        private void OnBuyClicked(string internalId)
        {
            var request = new BuyProductRequest(Shop.GetExternalIdByInternalId(internalId), internalId, PurchaseTriggerType.PremiumStore);
            // Done ends the promise chain without handlers, so the purchase result is not acted on
            // here.
            Shop.BuyProduct(request).Done();
        }
    }
}
