/*
 * Drives the book's Animator by named triggers and keeps its own page number. A page turn runs as
 * a coroutine: it raises TurnPageStart with the target page, sets the turn trigger and waits one
 * frame. It then stores the target as the current page and raises TurnPageEnd. Opening and closing
 * set their trigger the same way and return a promise resolved one frame later. The arrow buttons'
 * interactable flags are set from outside through UpdatePageTurningState.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// The album's book: opens and closes it and turns its pages, each as one animation, and turns
    /// a page either way when its arrows are tapped while they are enabled.
    /// </summary>
    public class AlbumPageTurner : MonoBehaviour, IAlbumPageTurner
    {
        /// <summary>
        /// These names must match trigger parameters in the Animator's controller.
        /// </summary>
        private const string OPEN_TRIGGER = "Open";
        private const string CLOSE_TRIGGER = "Close";
        private const string TURN_LEFT_TRIGGER = "TurnLeft";
        private const string TURN_RIGHT_TRIGGER = "TurnRight";

        [SerializeField] private Animator _animator;
        [SerializeField] private Button _turnLeftButton;
        [SerializeField] private Button _turnRightButton;

        private int _currentPage;
        private int _previousPage;

        public event Action<int> TurnPageEnd;
        public event Action<int> TurnPageStart;
        public event Action AlbumOpeningAnimationComplete;

        private void Awake()
        {
            // The arrows turn pages here directly, so their only guard is the interactable check
            // in OnArrowClicked.
            _turnLeftButton.onClick.AddListener(() => OnArrowClicked(_turnLeftButton, -1));
            _turnRightButton.onClick.AddListener(() => OnArrowClicked(_turnRightButton, 1));
        }

        public void AnimatePageTurn(int numberOfPagesToTurn)
        {
            StartCoroutine(TurnPages(numberOfPagesToTurn));
        }

        /// <summary>
        /// Keeps the page being left, shown under the turning page.
        /// </summary>
        public void CachePreviousPage()
        {
            _previousPage = _currentPage;
        }

        public void UpdatePageTurningState(bool canTurnLeft, bool canTurnRight)
        {
            _turnLeftButton.interactable = canTurnLeft;
            _turnRightButton.interactable = canTurnRight;
        }

        public IPromise AnimateBookClose()
        {
            return Animate(CLOSE_TRIGGER, null);
        }

        public IPromise StartBookAnimation()
        {
            return Animate(OPEN_TRIGGER, () => AlbumOpeningAnimationComplete.SafeInvoke());
        }

        private void OnArrowClicked(Button arrow, int numberOfPagesToTurn)
        {
            if (arrow.interactable)
            {
                AnimatePageTurn(numberOfPagesToTurn);
            }
        }

        private IEnumerator TurnPages(int numberOfPagesToTurn)
        {
            // The target is computed from the page at the start: from page 2, a turn of -1 targets
            // page 1.
            int targetPage = _currentPage + numberOfPagesToTurn;
            TurnPageStart.SafeInvoke(targetPage);
            _animator.SetTrigger(numberOfPagesToTurn < 0 ? TURN_LEFT_TRIGGER : TURN_RIGHT_TRIGGER);
            // Waits one frame only, not the length of the animation.
            yield return null;
            // The page is stored before TurnPageEnd, so its listeners see the new page.
            _currentPage = targetPage;
            TurnPageEnd.SafeInvoke(targetPage);
        }

        private IPromise Animate(string trigger, Action onComplete)
        {
            Promise animationDone = new Promise();
            StartCoroutine(PlayAnimation(trigger, onComplete, animationDone));
            return animationDone;
        }

        private IEnumerator PlayAnimation(string trigger, Action onComplete, Promise animationDone)
        {
            _animator.SetTrigger(trigger);
            yield return null;
            // onComplete runs before Resolve, so on opening the AlbumOpeningAnimationComplete
            // listeners run before the promise's callbacks.
            onComplete.SafeInvoke();
            animationDone.Resolve();
        }
    }
}
