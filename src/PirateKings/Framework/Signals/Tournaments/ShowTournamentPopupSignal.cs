/*
 * A signal that carries a ShowTournamentPopupSignalParam to its listeners when dispatched.
 */
using PirateKings.Framework.DataTypes.Tournaments;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Tournaments
{
    public class ShowTournamentPopupSignal : Signal<ShowTournamentPopupSignalParam>
    {
    }
}
