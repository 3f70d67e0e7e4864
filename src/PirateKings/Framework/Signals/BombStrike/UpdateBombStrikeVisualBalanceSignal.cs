/*
 * Declares a signal that hands one BombStrikeBalanceData object to each registered listener on
 * dispatch.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.BombStrike
{
    public class UpdateBombStrikeVisualBalanceSignal : Signal<BombStrikeBalanceData>
    {
    }
}
