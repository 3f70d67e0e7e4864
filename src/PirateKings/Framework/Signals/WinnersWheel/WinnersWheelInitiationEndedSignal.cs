/*
 * A StrangeIoC signal with no payload, whose listeners are invoked without any arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.WinnersWheel
{
    public class WinnersWheelInitiationEndedSignal : Signal
    {
        public WinnersWheelInitiationEndedSignal()
        {
        }
    }
}
