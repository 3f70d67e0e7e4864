/*
 * Both public animations share one routine. It spawns bomb prefabs on a trajectory animator that
 * fly from an origin to the counter's position, waits out the flights, then fetches the bombs
 * balance and dispatches it to update the shown count. The promise versions run that routine as a
 * coroutine on this view and resolve when it ends. The coroutine version lets a caller yield on it
 * directly and also sets the multiplier text.
 */
using System.Collections;
using PirateKings.Assets.Scripts.UI.Animations;
using PirateKings.Framework.Services.Positioning;
using PirateKings.Framework.Signals.BombStrike;
using RSG;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// Flies bombs on the main screen to the bomb counter: from the wheel after a bomb slot, or
    /// falling from above. When the last bomb lands the counter is sent the balance to count up to.
    /// </summary>
    public class BombStrikeMainScreenFxManager : View, IBombStrikeMainScreenFxManager
    {
        private const float DELAY_BETWEEN_BOMBS = 0.1f;
        /// <summary>
        /// The wait below assumes each bomb takes this long to arrive; the animator itself is never
        /// given this time.
        /// </summary>
        private const float BOMB_FLIGHT_TIME = 0.5f;
        private const string MULTIPLIER_TEXT_FORMAT = "x{0}";

        [SerializeField]
        private UiElementTrajectoryAnimator _wheelToCounterAnimator;

        [SerializeField]
        private Transform _wheelBombsOrigin;

        [SerializeField]
        private TextMeshProUGUI _multiplierText;

        [SerializeField]
        private UiElementTrajectoryAnimator _fallingBombsAnimator;

        [SerializeField]
        private Transform _fallingBombsOrigin;

        [Inject]
        public IGameElementsPositionService ElementsPositions { get; set; }

        [Inject]
        public IBombStrikeService BombStrikeService { get; set; }

        [Inject]
        public UpdateBombStrikeVisualBalanceSignal UpdateBombStrikeVisualBalanceSignal { get; set; }

        public IPromise PlayBombWheelToCounterAnimation(int receivedBombsAmount, int multiplier)
        {
            return PlayAsPromise(PlayBombWheelToCounterAnimationCoroutine(receivedBombsAmount, multiplier));
        }

        public IEnumerator PlayBombWheelToCounterAnimationCoroutine(int receivedBombsAmount, int multiplier)
        {
            // A multiplier of 3 reads x3.
            _multiplierText.text = string.Format(MULTIPLIER_TEXT_FORMAT, multiplier);
            yield return FlyBombsToCounter(_wheelToCounterAnimator, _wheelBombsOrigin, receivedBombsAmount);
        }

        public IPromise PlayFallingBombsAnimation(int bombsAmount)
        {
            return PlayAsPromise(FlyBombsToCounter(_fallingBombsAnimator, _fallingBombsOrigin, bombsAmount));
        }

        private IPromise PlayAsPromise(IEnumerator animation)
        {
            var promise = new Promise();
            // StartCoroutine needs this component's game object to be active, and the promise
            // resolves only after the wrapped animation finishes.
            StartCoroutine(RunAndResolve(animation, promise));
            return promise;
        }

        private static IEnumerator RunAndResolve(IEnumerator animation, Promise promise)
        {
            // Yielding an IEnumerator makes Unity run it as a nested coroutine and continue only
            // once it completes.
            yield return animation;
            promise.Resolve();
        }

        /// <summary>
        /// Bombs leave one every 0.1 s and each flies 0.5 s, so 3 bombs land after 0.7 s.
        /// </summary>
        private IEnumerator FlyBombsToCounter(UiElementTrajectoryAnimator animator, Transform origin, int bombsAmount)
        {
            var request = new PrefabTrajectoryAnimationRequest
            {
                FromPosition = origin.position,
                ToPosition = ElementsPositions.BombsCounterTransform.position,
                ParticlesAmount = bombsAmount,
                DelayBetweenInstantiation = DELAY_BETWEEN_BOMBS,
                DestroyWhenTargetReached = true
            };
            animator.AnimateWithInstantiatePrefab(request);

            // With one bomb this waits 0.5 s; with zero bombs it still waits 0.4 s (0.1 × −1 +
            // 0.5) before the balance update.
            yield return new WaitForSeconds(DELAY_BETWEEN_BOMBS * (bombsAmount - 1) + BOMB_FLIGHT_TIME);

            // The balance is read from the service after the wait rather than worked out from
            // bombsAmount, so the counter shows what the service reports.
            BombStrikeService.GetBombsBalance().Done(UpdateBombStrikeVisualBalanceSignal.Dispatch);
        }
    }
}
