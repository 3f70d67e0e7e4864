/*
 * Declares a signal that dispatches a SpinWheelResponse and a bool flag to listeners, in that
 * argument order.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Attack
{
    public class StartAttackSequenceSignal : Signal<SpinWheelResponse, bool>
    {
    }
}
