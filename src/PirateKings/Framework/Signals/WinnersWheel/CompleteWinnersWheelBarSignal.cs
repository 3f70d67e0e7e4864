/*
 * A StrangeIoC signal without a payload; its listeners are invoked with no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.WinnersWheel
{
    public class CompleteWinnersWheelBarSignal : Signal
    {
    }
}
