/*
 * Promise-returning steps that open, play, show the ended animation for, and close the pinata
 * mini-game; LogMiniGameEnd is the only synchronous call.
 */
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
	public interface IPinataMiniGameManager
	{
		IPromise OpenPinataMiniGame();
		IPromise PlayMiniGame();
		IPromise ClosePinataMiniGame();
		IPromise ShowMiniGameEndedAnimation();
		void LogMiniGameEnd();
	}
}
