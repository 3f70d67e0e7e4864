/*
 * UI side of the pinata mini-game: it shows and hides the facade and back wall, plays the popup,
 * time-up and prize animations, and runs a timer and a start count-down. CountDownStarted and
 * CountDownFinished are promises, so callers chain work onto those moments rather than subscribing
 * to events.
 */
using System.Collections.Generic;
using RSG;
using PirateKings.Framework.Services.Timers;

namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
	public interface IPinataMiniGameUIManager
	{
		IPromise CountDownFinished
		{
			get;
		}

		IPromise CountDownStarted
		{
			get;
		}

		IPromise ShowFacadeAndBackWall();
		IPromise HideFacadeAndBackWall();
		void PlayShowPopupAnimation();
		IPromise PlayTimesUpAnimation();
		IPromise PlayHidePopupAnimation();
		void PlayPrizeAmountFx(FxResourceType resourceType, long amount);
		void PlayBigPrizeAmountFx(Dictionary<FxResourceType, long> prizes);
		void StartTimer(ITimerObject timerObject, ulong remainingSeconds);
		void StartGameCountDown();
	}
}
