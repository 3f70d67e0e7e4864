/*
 * Declares a signal carrying BombStrikeBalanceData, the same payload type that
 * UpdateBombStrikeVisualBalanceSignal dispatches.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.MiniGames
{
    public class UnlockBombStrikeFeatureSignal : Signal<BombStrikeBalanceData>
    {
    }
}
