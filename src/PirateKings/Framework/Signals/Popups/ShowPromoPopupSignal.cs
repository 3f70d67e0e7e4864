using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    /// <summary>
    /// Carries the promotion to show in the promo popup.
    /// </summary>
    public class ShowPromoPopupSignal : Signal<PromoPopupData>
    {
    }
}
