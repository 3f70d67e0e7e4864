/*
 * Listeners receive one ShowPremiumStoreSignalData, a settable holder for an in-app type, an
 * analytics extra-data value, the store-opening button and the promo popup text.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.PremiumStore
{
    public class ShowPremiumStoreSignal : Signal<ShowPremiumStoreSignalData>
    {

    }

    public class ShowPremiumStoreSignalData
    {
        public ShowPremiumStoreSignalData() { }

        public InAppType         InAppType { get; set; }
        public AnalyticsManager.ExtraData StoreButtonId { get; set; }
        public PremiumStoreAnalytics.OpenStoreButton ButtonUsedToOpenStore { get; set; }
        /// <summary>
        /// This is null unless it is assigned.
        /// </summary>
        public string PromoPopupExtraData { get; set; }
    }
}
