/*
 * Keeps a progress bar and a row of milestone indicators in step with the player's score. Setup
 * stores the milestones, wires each indicator's click back here and draws the starting score.
 * Later score changes animate the bar, then redraw every indicator through the same routine. The
 * bar's fill is always measured against the final milestone's score.
 */
using System.Collections;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Managers.Race;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Race;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
    /// <summary>
    /// The race's milestone bar: it fills up to the last milestone's score, and each milestone's
    /// indicator is claimed once reached, the first one ahead is current and the rest locked.
    /// Tapping an indicator shows its tooltip and hides the others.
    /// </summary>
    public class RaceMilestonesView : MonoBehaviour, IRaceMilestonesView
    {
        [SerializeField]
        private RaceMilestoneIndicatorView[] _indicators;

        [SerializeField]
        private Image _progressBar;

        [SerializeField]
        private float _progressAnimationDuration;

        private List<RaceMilestoneData> _milestones = new List<RaceMilestoneData>();
        /// <summary>
        /// Last score passed to ShowScore. Setup and the end of each animation update it, and
        /// ShowCurrentMilestoneIcon redraws from it.
        /// </summary>
        private int _playerScore;

        public void SetupMilestones(List<RaceMilestoneData> milestones, int entryScore, int playerScore)
        {
            _milestones = milestones ?? new List<RaceMilestoneData>();
            for (int i = 0; i < _indicators.Length; i++)
            {
                RaceMilestoneIndicatorView indicator = _indicators[i];
                // Removing first keeps one subscription per indicator when setup runs again.
                indicator.IndicatorClicked -= OnIndicatorClicked;
                indicator.IndicatorClicked += OnIndicatorClicked;
                indicator.SetIndex(i);
                // Indicators past the milestone count keep their index but get no target and are
                // not enabled here.
                if (i < _milestones.Count)
                {
                    indicator.SetTargetScore(_milestones[i].Score.ToString("N0"));
                    indicator.Enable();
                }
            }
            ShowScore(playerScore);
        }

        public IPromise UpdateMilestonesProgress(int currentScore, int newScore)
        {
            var promise = new Promise();
            StartCoroutine(AnimateProgress(currentScore, newScore, promise));
            return promise;
        }

        public void HideAllTooltips()
        {
            foreach (RaceMilestoneIndicatorView indicator in _indicators)
            {
                indicator.HideTooltip();
            }
        }

        public Vector3 GetMilestoneIndicatorPosition(int milestoneIndex)
        {
            // An index past the indicators falls back to this view's own position.
            return milestoneIndex < _indicators.Length ? _indicators[milestoneIndex].transform.position : transform.position;
        }

        public void SetMilestonesCompleted()
        {
            _progressBar.fillAmount = 1f;
            // Stops at the shorter of indicators and milestones, so extra indicators keep their
            // state.
            for (int i = 0; i < _indicators.Length && i < _milestones.Count; i++)
            {
                _indicators[i].SetState(RaceMilestoneIndicatorState.Claimed);
            }
        }

        public void OnIndicatorClicked(int indicatorIndex)
        {
            for (int i = 0; i < _indicators.Length; i++)
            {
                if (i == indicatorIndex)
                {
                    _indicators[i].ShowTooltip();
                }
                else
                {
                    _indicators[i].HideTooltip();
                }
            }
        }

        public void DisableMilestones()
        {
            foreach (RaceMilestoneIndicatorView indicator in _indicators)
            {
                indicator.Disable();
            }
        }

        public IPromise ShowCurrentMilestoneIcon()
        {
            // The redraw is immediate, so the returned promise is already resolved.
            ShowScore(_playerScore);
            return Promise.Resolved();
        }

        private IEnumerator AnimateProgress(int fromScore, int toScore, Promise promise)
        {
            for (float elapsed = 0f; elapsed < _progressAnimationDuration; elapsed += Time.deltaTime)
            {
                // Interpolates the score rather than the fill, so the bar passes through the same
                // points the static draw would use.
                _progressBar.fillAmount = GetProgress(Mathf.Lerp(fromScore, toScore, elapsed / _progressAnimationDuration));
                yield return null;
            }
            ShowScore(toScore);
            promise.SafeResolve();
        }

        private void ShowScore(int playerScore)
        {
            _playerScore = playerScore;
            _progressBar.fillAmount = GetProgress(playerScore);
            bool currentShown = false;
            for (int i = 0; i < _indicators.Length; i++)
            {
                RaceMilestoneIndicatorState state = RaceMilestoneIndicatorState.Empty;
                if (i < _milestones.Count)
                {
                    // States follow list order: a reached milestone is Claimed, the first
                    // unreached one is Current, later unreached ones are Locked, and indicators
                    // without a milestone are Empty. With scores 100, 250 and 500 and a player at
                    // 120, that gives Claimed, Current, Locked.
                    bool isReached = playerScore >= _milestones[i].Score;
                    state = isReached ? RaceMilestoneIndicatorState.Claimed
                        : currentShown ? RaceMilestoneIndicatorState.Locked : RaceMilestoneIndicatorState.Current;
                    currentShown |= !isReached;
                }
                _indicators[i].SetState(state);
            }
        }

        private float GetProgress(float score)
        {
            // Fill is the score over the last milestone's score, clamped to 0..1: 300 of 500 gives
            // 0.6, and 700 gives 1. With no milestones, or a last score of zero or less, it is 0,
            // which also avoids dividing by zero.
            int lastScore = _milestones.Count == 0 ? 0 : _milestones[_milestones.Count - 1].Score;
            return lastScore <= 0 ? 0f : Mathf.Clamp01(score / lastScore);
        }
    }
}
