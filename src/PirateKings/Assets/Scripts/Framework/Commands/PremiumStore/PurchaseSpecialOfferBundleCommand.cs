/*
 * Execute returns without retaining when there is no special offer or its bundle data is invalid,
 * so nothing is bought. Otherwise it builds a BuyProductRequest from the offer's ids and analytics
 * json, tagged as a premium store purchase, and waits for the shop's result. Any result other than
 * Success releases the command at once. On success, a one-time offer is marked bought and the
 * bundle animation plays, with Release passed as its callback.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Framework.Services.Billing;
using PirateKings.FX;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.PremiumStore
{
    /// <summary>
    /// Buys the current special offer through the shop. A paid offer plays its animation (and a
    /// one-time offer is marked bought); the command stays retained until then.
    /// </summary>
    public class PurchaseSpecialOfferBundleCommand : Command
    {
        [Inject] public ISpecialOfferBundleDataManager SpecialOffer { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }
        [Inject] public IPremiumStoreFxManager PremiumStoreFxManager { get; set; }

        public override void Execute()
        {
            if (!SpecialOffer.HasSpecialOffer || !SpecialOffer.IsBundleDataValid)
            {
                return;
            }

            Retain();
            var request = new BuyProductRequest(SpecialOffer.ExternalId, SpecialOffer.InternalId, PurchaseTriggerType.PremiumStore, SpecialOffer.BundleAnalyticsJson);
            Shop.BuyProduct(request).Done(OnPurchaseEnded);
        }

        private void OnPurchaseEnded(BuyProductResultType result)
        {
            if (result != BuyProductResultType.Success)
            {
                Release();
                return;
            }

            // Marked before the animation starts, so the mark does not depend on how the animation
            // ends.
            if (SpecialOffer.IsOneTimeOffer)
            {
                SpecialOffer.MarkOneTimeOfferBought();
            }

            PremiumStoreFxManager.PlaySpecialOfferAnimation(SpecialOffer.BundleItems, null, Release);
        }
    }
}
