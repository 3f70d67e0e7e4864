/*
 * The payload type is written as DataTypes.PromoPopupSerialNumberType and resolves through the
 * enclosing namespaces, because the file has no using directive for it.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class FailedToLoadPromoPopup : Signal<DataTypes.PromoPopupSerialNumberType>
    {
        public FailedToLoadPromoPopup()
        {
        }
    }
}
