/*
 * Animates one lane of the race leaderboard. After BindToMainView, Update scrolls the wave image
 * sideways each frame at the main view's global speed times the wave's own, wrapping its x within
 * 0 to 1. Score, pirate progress and wave colour each animate through their own coroutine slot,
 * which a new call restarts. All three share one step loop that ends on the exact target and then
 * resolves any promise it was given. Pirate progress maps to an x between the main view's min and
 * max, shaped by its curve.
 */
using System;
using System.Collections;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Generic;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Race
{
    /// <summary>
    /// One wave row of the race: its colour, the pirate sailing it (placed between the view's
    /// borders by progress, 0 to 1), the score panel and the first-place flag. The wave moves at
    /// the view's global speed times its own.
    /// </summary>
    public class RaceWaveController : MonoBehaviour
    {
        private const string SCORE_PANEL_IN_TRIGGER_NAME = "In";
        private const string FIRST_PLACE_FLAG_VISIBLE_BOOLEAN_NAME = "IsVisible";

        [SerializeField]
        private Transform _waveTransform;

        [SerializeField]
        private Image _waveImage;

        [SerializeField]
        private GameObject _playerRow;

        [SerializeField]
        private Transform _pirateTransform;

        [SerializeField]
        private Image _pirateImage;

        [SerializeField]
        private TextMeshProUGUI _scoreText;

        [SerializeField]
        private Animator _scorePanelAnimator;

        [SerializeField]
        private Animator _firstPlaceFlagAnimator;

        /// <summary>
        /// Set by BindToMainView; until then Update does nothing and setting progress does not move
        /// the pirate.
        /// </summary>
        private RaceLeaderboardView _mainView;
        private RaceWaveData _waveData;
        /// <summary>
        /// The score last animated to, which the next score animation starts from.
        /// </summary>
        private int _playerScore;
        /// <summary>
        /// One slot per animation, so a new call stops the running one of the same kind.
        /// </summary>
        private Coroutine _scoreCoroutine;
        private Coroutine _progressCoroutine;
        private Coroutine _colorCoroutine;

        public float PirateProgress { get; private set; }

        public void BindToMainView(RaceLeaderboardView mainView, RaceWaveData waveData, bool isLocalPlayer)
        {
            _mainView = mainView;
            _waveData = waveData;
        }

        private void Update()
        {
            if (_mainView == null || _waveData == null)
            {
                return;
            }

            Vector3 position = _waveTransform.localPosition;
            // Repeat wraps into 0 to 1: at x 0.95 with a step of 0.1 the wave moves to 0.05.
            position.x = Mathf.Repeat(position.x + _mainView.GlobalSpeedMultiplier * _waveData.Speed * Time.deltaTime, 1f);
            _waveTransform.localPosition = position;
        }

        public IPromise AnimatePlayerScoreText(int score, float duration)
        {
            var promise = new Promise();
            int fromScore = _playerScore;
            _playerScore = score;
            // The cast truncates, so the text climbs in whole steps from the old score to the new
            // one.
            Restart(ref _scoreCoroutine, Animate(duration, t => SetPlayerScoreText((int)Mathf.Lerp(fromScore, score, t)), promise));
            return promise;
        }

        /// <summary>
        /// Lanes animated together share one promise; the first lane to arrive resolves it.
        /// </summary>
        public void AnimatePirateProgress(float progress, float duration, Promise promise)
        {
            float fromProgress = PirateProgress;
            AnimationCurve curve = _mainView != null ? _mainView.PirateProgressAnimationCurve : null;
            // LerpUnclamped lets curve values above 1 or below 0 carry the pirate past the target
            // or behind the start partway through; without a curve the move is linear.
            Restart(ref _progressCoroutine, Animate(duration, t => SetPirateProgress(Mathf.LerpUnclamped(fromProgress, progress, curve != null ? curve.Evaluate(t) : t)), promise));
        }

        public void AnimateWaveColor(HSBColorData colorData, float duration)
        {
            if (colorData == null)
            {
                return;
            }

            Color fromColor = _waveImage.color;
            Color toColor = colorData.ToColor();
            // No promise: colour changes are not awaited.
            Restart(ref _colorCoroutine, Animate(duration, t => _waveImage.color = Color.Lerp(fromColor, toColor, t), null));
        }

        public void SetWaveColor(HSBColorData colorData)
        {
            if (colorData != null)
            {
                _waveImage.color = colorData.ToColor();
            }
        }

        public void SetRowPlayerState(bool hasPlayer)
        {
            _playerRow.SetActive(hasPlayer);
        }

        public void AnimateScorePanelIn()
        {
            _scorePanelAnimator.TrySetTrigger(SCORE_PANEL_IN_TRIGGER_NAME);
        }

        public void AnimateFirstPlaceFlagIn()
        {
            _firstPlaceFlagAnimator.TrySetBool(FIRST_PLACE_FLAG_VISIBLE_BOOLEAN_NAME, true);
        }

        public void AnimateFirstPlaceFlagOut()
        {
            _firstPlaceFlagAnimator.TrySetBool(FIRST_PLACE_FLAG_VISIBLE_BOOLEAN_NAME, false);
        }

        /// <summary>
        /// Without a sprite the default pirate stays.
        /// </summary>
        public void SetPirateSprite(Sprite pirateSprite)
        {
            if (pirateSprite != null)
            {
                _pirateImage.sprite = pirateSprite;
            }
        }

        public void SetPlayerScore(int score)
        {
            _playerScore = score;
        }

        public void SetPlayerScoreText(int score)
        {
            _scoreText.text = score.ToString("N0");
        }

        public void SetPirateProgress(float progress)
        {
            // Progress is stored even without a main view, so later animations start from it.
            PirateProgress = progress;
            if (_mainView == null)
            {
                return;
            }

            Vector3 position = _pirateTransform.position;
            // With min -2, max 2 and progress 0.25, the pirate's world x becomes -1.
            position.x = Mathf.LerpUnclamped(_mainView.MinPositionX, _mainView.MaxPositionX, progress);
            _pirateTransform.position = position;
        }

        private void Restart(ref Coroutine coroutine, IEnumerator routine)
        {
            // Only this slot's own run is stopped; other animations keep going.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = StartCoroutine(routine);
        }

        private static IEnumerator Animate(float duration, Action<float> step, Promise promise)
        {
            // t is elapsed time over duration; a duration of 0 or less skips the loop.
            for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                step(elapsed / duration);
                yield return null;
            }
            // The final step sets t to exactly 1, since the loop's last step always runs with t
            // below 1.
            step(1f);
            // The promise resolves only after the end value is set; colour animations pass null.
            promise?.SafeResolve();
        }
    }
}
