/*
 * Declares a signal that hands one BombStrikePrizeDisplayData object to every listener on
 * dispatch.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike
{
    public class BombStrikeDisplayPrizeSignal : Signal<BombStrikePrizeDisplayData>
    {
    }
}
