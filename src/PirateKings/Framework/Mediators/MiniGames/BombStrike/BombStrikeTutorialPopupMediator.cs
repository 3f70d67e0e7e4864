/*
 * Runs a slide-based tutorial popup. The info button opens it at once, and the tutorial signal
 * opens it after a half-second delay. Each click on the view moves one slide forward, and the
 * click on the last slide closes it. Opening and closing are each logged to analytics.
 */
using System.Collections;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Mediators.MiniGames.BombStrike
{
    public class BombStrikeTutorialPopupMediator : Mediator
    {
        private const int FIRST_SLIDE_INDEX = 0;
        private const float POPUP_OPEN_DELAY = .5f;

        private int _currentActiveSlideIndex;

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public BombStrikeTutorialPopupView View { get; set; }

        [Inject]
        public ShowBombStrikeTutorialPopupSignal BombStrikeTutorialPopupSignal { get; set; }

        private int NumberOfSlides => View.NumberOfSlides;
        /// <summary>
        /// With three slides the last index is 2, so the click on the third slide closes the popup.
        /// </summary>
        private bool IsOnLastSlide => _currentActiveSlideIndex == NumberOfSlides - 1;

        public override void OnRegister()
        {
            base.OnRegister();
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            View.Clicked -= OnClicked;
            View.Clicked += OnClicked;

            View.InfoButtonClicked -= OnInfoButtonClicked;
            View.InfoButtonClicked += OnInfoButtonClicked;
            BombStrikeTutorialPopupSignal.AddListener(OpenPopupWithDelay);
        }

        private void OnInfoButtonClicked()
        {
            OpenPopup();
        }

        private void OpenPopupWithDelay()
        {
            CoroutineService.StartCoroutine(OpenPopupWithDelayCoroutine());
        }

        private IEnumerator OpenPopupWithDelayCoroutine()
        {
            yield return new WaitForSeconds(POPUP_OPEN_DELAY);
            OpenPopup();
        }

        /// <summary>
        /// Opening always restarts at the first slide, so a popup reopened part-way does not resume
        /// where it stopped.
        /// </summary>
        private void OpenPopup()
        {
            _currentActiveSlideIndex = FIRST_SLIDE_INDEX;
            View.SwitchSlide(_currentActiveSlideIndex);
            View.Show();
            
            AnalyticsManager.LogPopupOpened(MessagePopup.PopupType.BSTutorial, PopupTrigger.None, -1, string.Empty, string.Empty, -1, string.Empty, 1, -1);
        }

        /// <summary>
        /// The index never moves past the last slide, because on that slide a click closes the
        /// popup instead.
        /// </summary>
        private void OnClicked()
        {
            if (IsOnLastSlide)
            {
                ClosePopup();
            }
            else
            {
                _currentActiveSlideIndex++;
                View.SwitchSlide(_currentActiveSlideIndex);
            }
        }

        private void ClosePopup()
        {
            View.Hide();
            
            AnalyticsManager.LogPopupClosed(MessagePopup.PopupType.BSTutorial, AnalyticsManager.ExtraData.Empty, -1, string.Empty, string.Empty, -1, string.Empty, -1);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Releases the view handlers only when the view still exists; the signal listener is
        /// always removed.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            if (View != null)
            {
                View.Clicked -= OnClicked;
                View.InfoButtonClicked -= OnInfoButtonClicked;
            }
            BombStrikeTutorialPopupSignal.RemoveListener(OpenPopupWithDelay);
        }
    }
}
