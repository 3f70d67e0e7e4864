/*
 * Shows the running total for one prize type in the prize bar. UpdatePrizeValue adds to a target
 * total, then either writes it at once or tweens the label from the amount last shown. Tween
 * updates set both the label and _currentPrizeAmount. Totals of zero or below show as "--".
 */
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.Views.Minigame.Bombstrike {
    public class BombStrikePrizeBarItemView : MonoBehaviour {
        const string DEFAULT_PRIZE_VALUE = "--";
        const string PRIZE_AMOUNT_FORMAT_STRING = "{0:n0}";
        [SerializeField]
        [Range(0.1f, 3f)]
        float _runningCounterTime = 0.5f;

        [SerializeField]
        ValueToTween _runningTextTween;

        [SerializeField]
        TextMeshProUGUI _prizeAmountText;

        long _currentPrizeAmount;
        long _targetPrizeAmount;


        protected void Awake() {
            _runningTextTween.OnValueChanged += OnValueTweenChanged;
        }


        protected void OnDestroy() {
            if (_runningTextTween != null) {
                _runningTextTween.OnValueChanged -= OnValueTweenChanged;
            }
        }


        public void UpdatePrizeValue(long prizeAmount, bool animate) {
            // Amounts accumulate, so a bar at 200 given 50 targets 250. Passing 0 without
            // animation redraws the current target and leaves it unchanged.
            var toPrizeValue = _targetPrizeAmount + prizeAmount;
            _targetPrizeAmount = toPrizeValue;
            if (animate) {
                // While animating, the text and _currentPrizeAmount change only through
                // OnValueTweenChanged, so a call mid-tween adds to the total being counted towards.
                _runningTextTween.Play(_currentPrizeAmount, toPrizeValue, _runningCounterTime, Easing.EaseType.EASE_OUT_BACK);
                return;
            }

            var convertedPrizeValueToSting = GetFormattedPrizeAmount(toPrizeValue);
            _prizeAmountText.text = convertedPrizeValueToSting;
            _currentPrizeAmount = toPrizeValue;
        }


        string GetFormattedPrizeAmount(long amount) {
            var displayedValue = DEFAULT_PRIZE_VALUE;
            if (amount > 0) {
                // The number is grouped with N0 first and the format string only places the
                // grouped text, so 1500 becomes "1,500" with comma grouping.
                displayedValue = string.Format(PRIZE_AMOUNT_FORMAT_STRING, amount.ToString("N0"));
            }

            return displayedValue;
        }


        void OnValueTweenChanged(float currentPrizeValue) {
            var runningPrizeValue = (long)currentPrizeValue;
            var convertedRunningCounterValueToSting = GetFormattedPrizeAmount(runningPrizeValue);
            _prizeAmountText.text = convertedRunningCounterValueToSting;

            _currentPrizeAmount = runningPrizeValue;
        }
    }
}
