/*
 * Listeners are handed one PromoPopupClickData per dispatch, a type imported from
 * PirateKings.Framework.DataTypes.
 */
using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class PromoPopupButtonClickSignal : Signal<PromoPopupClickData>
    {
        public PromoPopupButtonClickSignal()
        {
        }
    }
}
