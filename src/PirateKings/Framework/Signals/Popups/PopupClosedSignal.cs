/*
 * It carries one PopupNamesType argument, the same payload type as ClosePopupRequestSignal.
 */
using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class PopupClosedSignal : Signal<PopupNamesType>
    {
        public PopupClosedSignal()
        {
        }
    }
}
