/*
 * A StrangeIoC signal that dispatches a bool followed by a string to each listener.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Preloader
{
    public class GdprCompliancePopupClosedSignal : Signal<bool,string>
    {
    }
}
