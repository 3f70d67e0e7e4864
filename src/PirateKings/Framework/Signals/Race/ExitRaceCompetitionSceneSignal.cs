/*
 * Listeners get a single ExitRaceCompetitionSignalParam, a type imported from
 * PirateKings.Framework.DataTypes.MiniGames.Race.
 */
using strange.extensions.signal.impl;
using PirateKings.Framework.DataTypes.MiniGames.Race;

namespace PirateKings.Framework.Signals.Race
{
    public class ExitRaceCompetitionSceneSignal : Signal<ExitRaceCompetitionSignalParam>
    {
    }
}
