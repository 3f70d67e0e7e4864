/*
 * It carries one ClaimRaceCompetitionSignalParam, a type from the MiniGames.Race data types
 * namespace.
 */
using PirateKings.Framework.DataTypes.MiniGames.Race;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Race
{
    public class ClaimRaceCompetitionSignal : Signal<ClaimRaceCompetitionSignalParam>
    {
    }
}
