/*
 * It dispatches one PopupNamesType value, the same payload type that PopupClosedSignal uses.
 */
using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class ClosePopupRequestSignal : Signal<PopupNamesType>
    {
        public ClosePopupRequestSignal()
        {
        }
    }
}
