/*
 * Each setter writes one widget, and the caller holds the race's state. Unlike the challenge
 * counter, the timer is never hidden here, and the finished mark can be turned both on and off.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.Helpers;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// The race's counter on the main screen: the player's miles and the race's time left; a tap
    /// opens the race.
    /// </summary>
    public class RaceCounterView : View
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _scoreText;

        [SerializeField]
        private TextMeshProUGUI _timerText;

        [SerializeField]
        private GameObject _finishedMark;

        public event Action Click;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => Click.SafeInvoke());
        }

        public void SetScore(long score)
        {
            // "N0" adds group separators and drops decimals in the current culture.
            _scoreText.text = score.ToString("N0");
        }

        public void UpdateTimer(double remainingSeconds)
        {
            // The cast drops fractions, so 9.7 s shows as 9.
            _timerText.text = TimersTimeDefaultFormatHelper.GetFormatedTime((long)remainingSeconds);
        }

        public void SetFinished(bool isFinished)
        {
            _finishedMark.SetActive(isFinished);
        }
    }
}
