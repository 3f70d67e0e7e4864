/*
 * Listeners receive one ShowPopupRequest, a type from PirateKings.Framework.DataTypes, per
 * dispatch.
 */
using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class ShowPopupSignal : Signal<ShowPopupRequest>
    {
        public ShowPopupSignal()
        {
        }
    }
}
