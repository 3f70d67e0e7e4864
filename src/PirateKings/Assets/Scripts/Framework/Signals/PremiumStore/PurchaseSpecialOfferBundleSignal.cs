/*
 * A StrangeIoC signal with no parameters; its listeners are invoked without any payload.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.PremiumStore
{
    public class PurchaseSpecialOfferBundleSignal : Signal
    {
        public PurchaseSpecialOfferBundleSignal()
        {
        }
    }
}
