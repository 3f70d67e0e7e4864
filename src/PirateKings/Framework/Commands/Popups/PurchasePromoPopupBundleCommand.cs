using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Framework.Services.Billing;
using PirateKings.Framework.Signals.Popups;
using PirateKings.FX;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.Popups
{
    /// <summary>
    /// Buys the promo popup's bundle, named on the signal, through the shop; a paid bundle plays
    /// the special offer animation with its items and card pack.
    /// </summary>
    public class PurchasePromoPopupBundleCommand : Command
    {
        [Inject] public PurchasePromoPopupBundleSignal Bundle { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }
        [Inject] public IPremiumStoreFxManager PremiumStoreFxManager { get; set; }

        public override void Execute()
        {
            Retain();
            string internalId = Bundle.PremiumPackageId;
            var request = new BuyProductRequest(Shop.GetExternalIdByInternalId(internalId), internalId, PurchaseTriggerType.PromoPopup);
            Shop.BuyProduct(request).Done(OnPurchaseEnded);
        }

        private void OnPurchaseEnded(BuyProductResultType result)
        {
            if (result != BuyProductResultType.Success)
            {
                Release();
                return;
            }

            PremiumStoreFxManager.PlaySpecialOfferAnimation(Bundle.BundleItems, Bundle.CollectiblePack, Release);
        }
    }
}
