/*
 * Declares a signal whose listeners receive a single HandleCompetitionEndSignalParam object as
 * their only argument.
 */
using PirateKings.Framework.DataTypes.Competitions;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Competitions
{
    public class HandleCompetitionEndSignal : Signal<HandleCompetitionEndSignalParam>
    {
    }
}
