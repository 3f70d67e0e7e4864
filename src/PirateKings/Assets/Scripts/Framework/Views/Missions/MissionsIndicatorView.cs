/*
 * Relays taps on the mission button through Click and switches between two displays: UpdateTimer
 * shows the formatted countdown and hides the ended marker, and SetTimerEnded does the reverse.
 * Each call sets both objects, so the countdown and the ended marker never show together, whatever
 * order the calls come in.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.Helpers;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Missions
{
    /// <summary>
    /// The main screen's mission button: the mission's countdown, and a time-up text once it ends.
    /// </summary>
    public class MissionsIndicatorView : View
    {
        /// <summary>
        /// Passed to the shared time formatter on every update together with the remaining seconds,
        /// so the formatter decides how it changes the text.
        /// </summary>
        private const int MAX_HOURS_TO_DISPLAY = 24;

        [SerializeField] private Button _button;
        [SerializeField] private TextMeshProUGUI _timerText;
        [SerializeField] private GameObject _timerEnded;

        public event Action Click;

        protected override void Awake()
        {
            base.Awake();
            // The lambda reads Click only when the button fires, so handlers subscribed after
            // Awake still receive taps.
            _button.onClick.AddListener(() => Click.SafeInvoke());
        }

        public void UpdateTimer(int remainingSeconds)
        {
            _timerEnded.SetActive(false);
            _timerText.gameObject.SetActive(true);
            _timerText.text = TimersTimeDefaultFormatHelper.GetFormatedTime(remainingSeconds, MAX_HOURS_TO_DISPLAY);
        }

        public void SetTimerEnded()
        {
            _timerText.gameObject.SetActive(false);
            _timerEnded.SetActive(true);
        }
    }
}
