/*
 * Wraps the piñata game's popup, facade, back wall and text fields behind calls that the game
 * manager chains. The countdown promises come straight from the popup view. The back wall turns on
 * before the facade shows and turns off only after the facade has hidden. Prize amounts go to a
 * cash or a spins view chosen by resource type, a small pair for each tap and a big pair for each
 * broken piñata. The timer text follows the timer's ticks.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata;
using PirateKings.Framework.Services.Timers;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
    /// <summary>
    /// The piñata game's screen: the facade and back wall around the game, the popup with its
    /// countdown, the time left and the amounts won.
    /// </summary>
    public class PinataMiniGameUIManager : MonoBehaviour, IPinataMiniGameUIManager
    {
        [SerializeField] private PinataPopupView _popupView;
        [SerializeField] private PinataFacadeView _facadeView;
        [SerializeField] private GameObject _backWall;
        [SerializeField] private TextMeshProUGUI _timerText;
        [SerializeField] private PrizeAmountFxView _cashPrizeAmountFx;
        [SerializeField] private PrizeAmountFxView _spinsPrizeAmountFx;
        [SerializeField] private PrizeAmountFxView _bigCashPrizeAmountFx;
        [SerializeField] private PrizeAmountFxView _bigSpinsPrizeAmountFx;

        public IPromise CountDownFinished
        {
            // Passed straight through from the popup view, so it resolves when that view's
            // countdown ends.
            get { return _popupView.CountDownFinished; }
        }

        public IPromise CountDownStarted
        {
            get { return _popupView.CountDownStarted; }
        }

        public IPromise ShowFacadeAndBackWall()
        {
            // The wall is on before the facade animates and stays on until HideFacadeAndBackWall's
            // animation has finished.
            _backWall.SetActive(true);
            return _facadeView.ShowFacade();
        }

        public IPromise HideFacadeAndBackWall()
        {
            return _facadeView.HideFacade()
                .Then(() => _backWall.SetActive(false));
        }

        public void PlayShowPopupAnimation()
        {
            _popupView.PlayShowPopupAnimation();
        }

        public IPromise PlayTimesUpAnimation()
        {
            return _popupView.PlayTimesUpAnimation();
        }

        public IPromise PlayHidePopupAnimation()
        {
            return _popupView.PlayHidePopupAnimation();
        }

        public void PlayPrizeAmountFx(FxResourceType resourceType, long amount)
        {
            // Any type other than Cash goes to the spins view.
            PrizeAmountFxView amountFx = resourceType == FxResourceType.Cash ? _cashPrizeAmountFx : _spinsPrizeAmountFx;
            amountFx.SetText(amount);
        }

        public void PlayBigPrizeAmountFx(Dictionary<FxResourceType, long> prizes)
        {
            foreach (KeyValuePair<FxResourceType, long> prize in prizes)
            {
                // Each prize sets its own view; an empty dictionary changes nothing.
                PrizeAmountFxView amountFx = prize.Key == FxResourceType.Cash ? _bigCashPrizeAmountFx : _bigSpinsPrizeAmountFx;
                amountFx.SetText(prize.Value);
            }
        }

        public void StartTimer(ITimerObject timerObject, ulong remainingSeconds)
        {
            // The starting value shows at once, before the first Tick; after that every Tick
            // rewrites the text with the seconds it passes.
            ShowRemainingSeconds(remainingSeconds);
            timerObject.Tick += ShowRemainingSeconds;
        }

        public void StartGameCountDown()
        {
            _popupView.StartCountDown();
        }

        private void ShowRemainingSeconds(ulong remainingSeconds)
        {
            _timerText.text = remainingSeconds.ToString();
        }
    }
}
