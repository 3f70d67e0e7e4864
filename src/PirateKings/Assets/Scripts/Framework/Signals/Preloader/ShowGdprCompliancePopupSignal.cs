/*
 * It has the same bool-then-string argument shape as GdprCompliancePopupClosedSignal.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Preloader
{
    public class ShowGdprCompliancePopupSignal : Signal<bool,string>
    {
    }
}
