/*
 * A StrangeIoC signal without a payload, whose listeners are invoked with no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Tournaments
{
    public class OpenTournamentLeaderboardFromCrmPopupSignal : Signal
    {
        public OpenTournamentLeaderboardFromCrmPopupSignal()
        {
        }
    }
}
