/*
 * Drives the stake controls beside the spin button. Clicks on the raise and lower buttons are only
 * passed on as events, so the code listening to them decides the new stake and sends it back
 * through SetSpinBetMultiplier. Showing the stake can play a change animation and returns a
 * promise that resolves when that animation has run, or at once. Disabling hides the whole control
 * root, while locking keeps it visible with a lock icon and buttons that cannot be pressed.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.GameElements
{
    /// <summary>
    /// The stake controls beside the spin button: raise and lower buttons and the stake shown.
    /// Locked, they show a lock and take no clicks; disabled, they are hidden.
    /// </summary>
    public class PirateKingsSpinBetControlsView : MonoBehaviour, IPirateKingsSpinBetControls
    {
        private const string BET_CHANGED_TRIGGER_NAME = "bet_changed";

        [SerializeField] private GameObject _controlsRoot;
        [SerializeField] private Button _increaseButton;
        [SerializeField] private Button _decreaseButton;
        [SerializeField] private TextMeshProUGUI _multiplierText;
        [SerializeField] private GameObject _lock;
        [SerializeField] private Animator _animator;

        public event Action IncreaseBetRequest;
        public event Action DecreaseBetRequest;

        private void Awake()
        {
            // The buttons never change the stake here; they only raise the request events.
            _increaseButton.onClick.AddListener(() => IncreaseBetRequest.SafeInvoke());
            _decreaseButton.onClick.AddListener(() => DecreaseBetRequest.SafeInvoke());
        }

        /// <summary>
        /// With the effect, the promise resolves once the change animation has played.
        /// </summary>
        public IPromise SetSpinBetMultiplier(int spinBet, bool withEffect)
        {
            // The stake is shown with an "x" in front, so 3 reads "x3". The text changes at once,
            // before any animation.
            _multiplierText.text = "x" + spinBet;
            Promise promise = new Promise();
            // A coroutine cannot start on an inactive object, so an inactive view, no effect or a
            // trigger that is not set all resolve the promise at once.
            if (withEffect && isActiveAndEnabled && _animator.TrySetTrigger(BET_CHANGED_TRIGGER_NAME))
            {
                StartCoroutine(ResolveAfterAnimation(promise));
            }
            else
            {
                promise.Resolve();
            }

            return promise;
        }

        public void EnableBetControls()
        {
            _controlsRoot.SetActive(true);
        }

        public void DisableBetControls()
        {
            _controlsRoot.SetActive(false);
        }

        public void LockBetControls()
        {
            SetLocked(true);
        }

        public void UnlockBetControls()
        {
            SetLocked(false);
        }

        private void SetLocked(bool isLocked)
        {
            _lock.SetActive(isLocked);
            _increaseButton.interactable = !isLocked;
            _decreaseButton.interactable = !isLocked;
        }

        private IEnumerator ResolveAfterAnimation(Promise promise)
        {
            // Waiting one frame lets the animator enter the state the trigger started, so the
            // length read next belongs to that state.
            yield return null;
            // Waits for the length of the current state on layer 0, then resolves the promise the
            // caller got.
            yield return new WaitForSeconds(_animator.GetCurrentAnimatorStateInfo(0).length);
            promise.Resolve();
        }
    }
}
