/*
 * A parameterless StrangeIoC signal; dispatching it passes nothing to its listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Tournaments
{
    public class ConsumeTournamentPointsSignal : Signal
    {
        public ConsumeTournamentPointsSignal()
        {
        }
    }
}
