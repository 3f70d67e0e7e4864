/*
 * Once started, counts down in Update, shows whole seconds rounded up, and stops itself on
 * reaching zero.
 */
using PirateKings.Framework.Helpers;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Powerups
{
    /// <summary>
    /// Counts the given seconds down to zero, frame by frame, and shows the time left.
    /// </summary>
    public class StopWatch : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _timeText;

        private float _remainingSeconds;
        private bool _isRunning;

        public void StartTimer(int seconds)
        {
            // A new call overwrites the remaining time, so it also restarts a count that is
            // already running.
            _remainingSeconds = seconds;
            _isRunning = true;
            ShowTime();
        }

        public void Stop()
        {
            _isRunning = false;
        }

        private void Update()
        {
            if (!_isRunning)
            {
                return;
            }

            // Clamped at zero so that a long frame can't push the time negative; for example, 0.3
            // s left with a 0.5 s frame gives 0.
            _remainingSeconds = Mathf.Max(0f, _remainingSeconds - Time.deltaTime);
            ShowTime();
            _isRunning = _remainingSeconds > 0f;
        }

        private void ShowTime()
        {
            // Rounding up keeps the label from reaching zero early: 4.2 s left shows as 5 until
            // the time drops to 4.0.
            _timeText.text = TimersTimeDefaultFormatHelper.GetFormatedTime(Mathf.CeilToInt(_remainingSeconds));
        }
    }
}
