/*
 * A parameterless StrangeIoC signal; dispatching it passes no values to its listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.WinnersWheel
{
    public class WinnersWheelCompletionFlowEndedSignal : Signal
    {
        public WinnersWheelCompletionFlowEndedSignal()
        {
        }
    }
}
