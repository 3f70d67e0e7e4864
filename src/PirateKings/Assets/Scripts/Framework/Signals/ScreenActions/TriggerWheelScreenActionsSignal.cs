/*
 * A parameterless StrangeIoC signal whose dispatch carries no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.ScreenActions
{
    public class TriggerWheelScreenActionsSignal : Signal
    {
        public TriggerWheelScreenActionsSignal()
        {
        }
    }
}
