/*
 * The listeners receive one ClaimTournamentGiftSignalParam, despite the prizes wording in the
 * class name.
 */
using PirateKings.Framework.DataTypes.Tournaments;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Tournaments
{
    public class ClaimTournamentPrizesSignal : Signal<ClaimTournamentGiftSignalParam>
    {
    }
}
