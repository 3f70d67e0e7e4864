/*
 * Routes the promo popup's click to a bundle purchase or to the store, using the injected click
 * data. Only the call-to-action dispatch method goes on; any other method returns at once. Item
 * types other than bundle, cash and spins fall out of the switch with no action.
 */
using PirateKings.Assets.Scripts.Framework.Signals.PremiumStore;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Signals.Popups;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.Popups
{
    /// <summary>
    /// Follows the promo popup's call to action: a bundle promotion buys its bundle, a cash or
    /// spins promotion opens the store on that tab. A closed popup leads nowhere.
    /// </summary>
    public class PromoPopupButtonClickCommand : Command
    {
        [Inject] public PromoPopupClickData ClickData { get; set; }
        [Inject] public PurchasePromoPopupBundleSignal PurchasePromoPopupBundleSignal { get; set; }
        [Inject] public ShowPremiumStoreSignal ShowPremiumStoreSignal { get; set; }

        public override void Execute()
        {
            if (ClickData.DispatchMethod != PromoPopupDispatchMethod.CallToAction)
            {
                return;
            }

            switch (ClickData.PremiumItemType)
            {
                case InAppType.Bundle:
                    // Dispatch is called with no arguments, so the purchase details travel on the
                    // signal's own properties. They are set just before it and overwrite whatever
                    // an earlier click left there.
                    PurchasePromoPopupBundleSignal.PremiumPackageId = ClickData.PremiumItemId;
                    PurchasePromoPopupBundleSignal.BundleItems = ClickData.BundleItems;
                    PurchasePromoPopupBundleSignal.IsOneTimeOffer = ClickData.IsOneTimeOffer;
                    PurchasePromoPopupBundleSignal.CollectiblePack = ClickData.CardData;
                    PurchasePromoPopupBundleSignal.Dispatch();
                    break;

                case InAppType.Cash:
                case InAppType.Spins:
                    // Cash and spins share one call. The store opens on the clicked type, records
                    // the promo popup as the button that opened it and carries the popup's extra
                    // data.
                    ShowPremiumStoreSignal.Dispatch(new ShowPremiumStoreSignalData
                    {
                        InAppType = ClickData.PremiumItemType,
                        ButtonUsedToOpenStore = PremiumStoreAnalytics.OpenStoreButton.PromoPopup,
                        PromoPopupExtraData = ClickData.ExtraData
                    });
                    break;
            }
        }
    }
}
