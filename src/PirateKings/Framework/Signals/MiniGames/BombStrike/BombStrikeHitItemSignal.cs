/*
 * Declares a signal that passes one BombStrikeHitItemData object to each listener when dispatched.
 */
using strange.extensions.signal.impl;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.MiniGames;

namespace PirateKings.Framework.Signals.MiniGames.BombStrike
{
	public class BombStrikeHitItemSignal : Signal<BombStrikeHitItemData>
	{
	}
}
