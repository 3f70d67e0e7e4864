/*
 * Builds and animates the mission card map. BuildMap creates one target button per entry and
 * numbers stops along the trail: each target takes the next stop, a target with a chest takes one
 * more for its chest, and the grand prize takes the last. Trail positions are fill fractions of
 * the grand prize's stop. Trail moves and the introduction scroll share one coroutine that lerps a
 * value over a fixed time and resolves a promise when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Managers.MissionCard
{
    /// <summary>
    /// The mission card's map: one button per target along a trail, a chest after each target that
    /// pays prizes, and the grand prize at the trail's end. The trail fills up to where the player
    /// stands and moves on in timed steps.
    /// </summary>
    public class MissionCardMapController : MonoBehaviour, IMissionCardMapController
    {
        private const float TRAIL_STEP_DURATION = 0.5f;
        private const float INTRODUCTION_DURATION = 1f;

        [SerializeField] private Button _targetPrefab;
        [SerializeField] private RectTransform _targetsRoot;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private Image _trail;
        [SerializeField] private Image _trailBack;

        private readonly List<Button> _targets = new List<Button>();
        /// <summary>
        /// The stop number of each target, by target index.
        /// </summary>
        private readonly List<int> _targetStops = new List<int>();
        /// <summary>
        /// The stop number of each target's chest, or -1 when the target has none.
        /// </summary>
        private readonly List<int> _chestStops = new List<int>();
        /// <summary>
        /// The last stop, and the denominator of every trail fill.
        /// </summary>
        private int _grandPrizeStop;

        public event Action MapInteraction;

        private void Awake()
        {
            // Every scroll change, the animated introduction scroll included, raises
            // MapInteraction.
            _scrollRect.onValueChanged.AddListener(position => MapInteraction.SafeInvoke());
        }

        public IPromise<RectTransform[]> BuildMap(TargetMapData[] targets)
        {
            // Buttons from an earlier build are destroyed and the lists cleared, so the map can be
            // rebuilt.
            foreach (var target in _targets)
            {
                Destroy(target.gameObject);
            }

            _targets.Clear();
            _targetStops.Clear();
            _chestStops.Clear();

            var stop = 0;
            var targetTransforms = new RectTransform[targets.Length];
            for (var i = 0; i < targets.Length; i++)
            {
                var target = Instantiate(_targetPrefab, _targetsRoot, false);
                target.name = "Target" + i + "_" + targets[i].TargetType;
                // Only the current target starts interactable.
                target.interactable = targets[i].Status == MissionTargetStatus.Current;
                _targets.Add(target);
                targetTransforms[i] = target.GetComponent<RectTransform>();
                // Example: three targets, the middle one with a chest, give target stops 0, 1 and
                // 3, chest stops -1, 2 and -1, and grand prize stop 4.
                _targetStops.Add(stop++);
                _chestStops.Add(targets[i].HasChest ? stop++ : -1);
            }

            _grandPrizeStop = stop;
            return Promise<RectTransform[]>.Resolved(targetTransforms);
        }

        #region Trail

        public void SetTrailToIndex(int targetIndex, bool isChest)
        {
            // With the example stops, target 1's fill is 1/4 = 0.25 and its chest's is 2/4 = 0.5.
            _trail.fillAmount = GetFill(isChest ? _chestStops[targetIndex] : _targetStops[targetIndex]);
        }

        public IPromise AnimateTrailIndexToChest(int startIndex)
        {
            return AnimateTrail(_targetStops[startIndex], _chestStops[startIndex]);
        }

        public IPromise AnimateTrailIndexToNext(int startIndex)
        {
            // startIndex + 1 must be a target; the last target animates to the grand prize
            // instead.
            return AnimateTrail(_targetStops[startIndex], _targetStops[startIndex + 1]);
        }

        public IPromise AnimateTrailChestToNext(int startIndex)
        {
            return AnimateTrail(_chestStops[startIndex], _targetStops[startIndex + 1]);
        }

        /// <summary>
        /// From the target, or from its chest when it has one.
        /// </summary>
        public IPromise AnimateTrailIndexToGrandPrize(int startIndex)
        {
            // A chest stop of -1 means the target has no chest.
            var from = _chestStops[startIndex] >= 0 ? _chestStops[startIndex] : _targetStops[startIndex];
            return AnimateTrail(from, _grandPrizeStop);
        }

        public void SetTrailBackColor(Color color)
        {
            _trailBack.color = color;
        }

        private float GetFill(int stop)
        {
            // A map with no stops shows a full trail.
            return _grandPrizeStop > 0 ? (float)stop / _grandPrizeStop : 1f;
        }

        private IPromise AnimateTrail(int fromStop, int toStop)
        {
            var promise = new Promise();
            // Each move takes TRAIL_STEP_DURATION however many stops it covers.
            StartCoroutine(Move(value => _trail.fillAmount = value, GetFill(fromStop), GetFill(toStop), TRAIL_STEP_DURATION, promise));
            return promise;
        }

        #endregion

        #region Scroll

        /// <summary>
        /// The map scrolls from the grand prize back to the start.
        /// </summary>
        public IPromise PlayIntroductionAnimation()
        {
            var promise = new Promise();
            // Scrolls from normalized position 1 to 0 over INTRODUCTION_DURATION seconds.
            StartCoroutine(Move(value => _scrollRect.horizontalNormalizedPosition = value, 1f, 0f, INTRODUCTION_DURATION, promise));
            return promise;
        }

        public void CenterScrollOnIndex(int startIndex)
        {
            // Example: with five targets, index 2 gives 2/4 = 0.5; with one or no targets the
            // position is 0.
            _scrollRect.horizontalNormalizedPosition = _targets.Count > 1 ? (float)startIndex / (_targets.Count - 1) : 0f;
        }

        public void SetInteractable(bool isInteractable)
        {
            // Disabling the ScrollRect stops dragging, and disabling each Button component stops
            // its clicks.
            _scrollRect.enabled = isInteractable;
            foreach (var target in _targets)
            {
                target.enabled = isInteractable;
            }
        }

        #endregion

        private static IEnumerator Move(Action<float> apply, float from, float to, float duration, Promise promise)
        {
            var startTime = Time.time;
            float progress;
            do
            {
                // Progress is elapsed time over duration, clamped to 0..1. The loop applies a
                // value, waits a frame and ends only after applying progress 1, so the last value
                // set is exactly the target.
                progress = Mathf.Clamp01((Time.time - startTime) / duration);
                apply(Mathf.Lerp(from, to, progress));
                yield return null;
            }
            while (progress < 1f);

            // Resolves one frame after the final value was applied.
            promise.Resolve();
        }
    }
}
