/*
 * Drives a timed tapping game through phases that a caller chains in order: open, play, ended
 * animation and close, plus a log of the end data. Opening shows the facade and popup, waits for
 * the ready signal, starts the countdown and shows the first piñata while the countdown is still
 * running. Playing starts a timer of Data.TotalDuration seconds, subscribes to taps and resolves
 * when the timer ends. Each tap takes the next reward from Data's current piñata and shows it.
 * When a piñata's taps run out it breaks, and the next one appears if there is one and time is
 * left, which _timeIsUp tracks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Services.Timers;
using PirateKings.Utils;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
    /// <summary>
    /// Runs one piñata game: opens it once the player is ready and the countdown is over, turns
    /// each tap into the current piñata's next reward, breaks a piñata when its taps run out and
    /// shows the next, until the time is up.
    /// </summary>
    public class PinataMiniGameManager : MonoBehaviour, IPinataMiniGameManager
    {
        [Inject] public IPinataMiniGameUIManager UiManager { get; set; }
        [Inject] public IPinataMiniGameFxManager FxManager { get; set; }
        [Inject] public PinataMiniGamePinataView PinataView { get; set; }
        [Inject] public MiniGameAfterPurchasePinataData Data { get; set; }
        [Inject] public ITimersService TimersService { get; set; }
        [Inject] public PinataReadyButtonPressedSignal ReadyButtonPressedSignal { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        /// <summary>
        /// Created anew by each OpenPinataMiniGame call and resolved by the ready signal, so every
        /// opening waits for its own press.
        /// </summary>
        private Promise _readyButtonPressed;
        /// <summary>
        /// Created by PlayMiniGame and resolved by OnTimeIsUp. BreakPinata reads it, so
        /// PlayMiniGame must run before any piñata can break, which holds because taps are only
        /// handled from then on.
        /// </summary>
        private Promise _timeIsUp;
        /// <summary>
        /// The timer started by PlayMiniGame; OnTimeIsUp disposes it.
        /// </summary>
        private ITimerObject _timer;

        public IPromise OpenPinataMiniGame()
        {
            _readyButtonPressed = new Promise();
            // Subscribed before any animation plays, so a press made during the show animations
            // already resolves the promise the chain waits on.
            ReadyButtonPressedSignal.AddOnce(OnReadyButtonPressed);
            return UiManager.ShowFacadeAndBackWall()
                .Then(() => UiManager.PlayShowPopupAnimation())
                .Then(() => _readyButtonPressed)
                .Then(() =>
                {
                    // The chain waits for CountDownStarted before showing the first piñata, so the
                    // piñata appears during the countdown and the returned promise resolves only
                    // at CountDownFinished.
                    UiManager.StartGameCountDown();
                    return UiManager.CountDownStarted;
                })
                .Then(() =>
                {
                    // The piñata is visible here, but taps do nothing until PlayMiniGame
                    // subscribes to Clicked.
                    ShowNextPinata();
                    return UiManager.CountDownFinished;
                });
        }

        public IPromise PlayMiniGame()
        {
            _timeIsUp = new Promise();
            // The same duration seeds both the timer and the first text StartTimer shows.
            ulong duration = (ulong)Data.TotalDuration;
            _timer = TimersService.RunTimerFor(duration);
            // OnTimeIsUp stops taps, disposes this timer and resolves the returned promise.
            _timer.Ended += OnTimeIsUp;
            UiManager.StartTimer(_timer, duration);
            // Tap handling starts only here, after the countdown and the timer.
            PinataView.Clicked += OnPinataClicked;
            return _timeIsUp;
        }

        public IPromise ShowMiniGameEndedAnimation()
        {
            // The times-up animation finishes before the piñata's hide animation starts.
            return UiManager.PlayTimesUpAnimation()
                .Then(() => PinataView.PlayHideAnimation());
        }

        /// <summary>
        /// The server granted the reward with the game, so the balances shown are the player's
        /// latest ones.
        /// </summary>
        public IPromise ClosePinataMiniGame()
        {
            return UiManager.PlayHidePopupAnimation()
                .Then(() => UiManager.HideFacadeAndBackWall())
                .Then(() =>
                {
                    // Both bars take their values from CkmClient.LatestPlayerImage, and only once
                    // the hide animations have finished.
                    JellySingletonHolder<GUIManager, GUIManager>.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true, false);
                    JellySingletonHolder<SpinBar, SpinBar>.Instance.UpdateSpinsBarVisual(CkmClient.LatestPlayerImage.Spins, true);
                });
        }

        public void LogMiniGameEnd()
        {
            // The end data is built from Data and logged as JSON under the
            // MiniGameAfterPurchasePinata category.
            var endData = new PinataMiniGameEndData(Data);
            Debugger.Log("Pinata game ended: " + JsonConvert.SerializeObject(endData), Debugger.LogLevelType.Log, LogEntryCategory.MiniGameAfterPurchasePinata);
        }

        private void OnReadyButtonPressed()
        {
            // Resolving lets OpenPinataMiniGame's chain move on to the countdown.
            _readyButtonPressed.SafeResolve();
        }

        private void OnTimeIsUp()
        {
            // Taps are unsubscribed first, so no reward shows after time is up; resolving
            // _timeIsUp last also stops BreakPinata from showing another piñata.
            PinataView.Clicked -= OnPinataClicked;
            _timer.Dispose();
            _timeIsUp.SafeResolve();
        }

        private void ShowNextPinata()
        {
            // Data advances first, so taps from here on draw from the new piñata; the view then
            // changes color and plays its show animation.
            Data.MoveToNextPinata();
            PinataView.SwitchPinataColor();
            PinataView.PlayShowAnimation();
        }

        /// <summary>
        /// Taps on a piñata that is breaking, or after the last one broke, give nothing.
        /// </summary>
        private void OnPinataClicked(Vector2 position)
        {
            PinataData pinata = Data.CurrentPinata;
            // For example, while the break animation runs the broken piñata is still current with
            // no taps left, so a tap returns here.
            if (pinata == null || !pinata.HasRemainingTaps)
            {
                return;
            }

            // GetNextTap uses up one tap; its reward type is mapped to Cash or Spins for the
            // floating amount.
            PinataTapRewardData tap = pinata.GetNextTap();
            PinataView.PlayClickedAnimation();
            FxManager.PlayTapFx(position);
            UiManager.PlayPrizeAmountFx(ToFxResourceType(tap.RewardType), tap.RewardAmount);
            // Checked after the tap was taken, so the tap that uses the last one is the one that
            // breaks the piñata.
            if (!pinata.HasRemainingTaps)
            {
                BreakPinata(pinata);
            }
        }

        private void BreakPinata(PinataData pinata)
        {
            // Nothing waits on this chain; Done ends it here.
            PinataView.PlayBreakAnimation()
                .Then(() =>
                {
                    FxManager.PlayConfettiFx(PinataView.PinataColor);
                    UiManager.PlayBigPrizeAmountFx(ToFxPrizes(pinata.FinalRewards));
                    // Another piñata shows only if Data has one and the timer has not yet ended.
                    if (Data.HasNextPinata && _timeIsUp.IsPending())
                    {
                        ShowNextPinata();
                    }
                })
                .Done();
        }

        /// <summary>
        /// Keys are mapped one by one. Every key other than Cash maps to Spins, so two such keys
        /// share one entry and the last one written stays.
        /// </summary>
        private static Dictionary<FxResourceType, long> ToFxPrizes(Dictionary<MgapValuableType, long> rewards)
        {
            var prizes = new Dictionary<FxResourceType, long>();
            foreach (KeyValuePair<MgapValuableType, long> reward in rewards)
            {
                prizes[ToFxResourceType(reward.Key)] = reward.Value;
            }
            return prizes;
        }

        private static FxResourceType ToFxResourceType(MgapValuableType valuableType)
        {
            // Every type other than Cash is shown as Spins.
            return valuableType == MgapValuableType.Cash ? FxResourceType.Cash : FxResourceType.Spins;
        }
    }
}
