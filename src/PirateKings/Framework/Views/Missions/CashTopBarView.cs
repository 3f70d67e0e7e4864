/*
 * Shows a cash amount in the top bar and animates changes by tweening from the last shown amount
 * to the new one. SetTopBarCash is given to the tween wrapper as its callback and is the only
 * place _currentCashAmount changes, so InitTopBarCash sets the starting point of the first tween.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using TMPro;
using UnityEngine;


namespace PirateKings.Framework.Views.Missions
{
    public class CashTopBarView : MonoBehaviour
    {
        private const string CASH_FORMAT_STRING = "{0:n0}";

        [SerializeField]
        private ValueToTween _topBarCashTweener;

        [SerializeField]
        private TextMeshProUGUI _topBarCashAmountText;

        [Range(0.1f, 10f)]
        [SerializeField]
        private float _topBarCashTweenTime;

        private TweenWrapper _topBarTweenWrapper;
        private long _currentCashAmount;

        protected void Awake()
        {
            _topBarTweenWrapper = new TweenWrapper(_topBarCashTweener, SetTopBarCash);
        }
        
        public void InitTopBarCash(long cashAmount)
        {
            SetTopBarCash(cashAmount);
        }
        
        public void UpdateTopBarAmountText(long updatedCashAmount)
        {
            _topBarTweenWrapper.Play(_currentCashAmount, updatedCashAmount, _topBarCashTweenTime);
        }
        
        private void SetTopBarCash(long cashAmount)
        {
            _currentCashAmount = cashAmount;
            // ToString("N0") already adds group separators for the current culture, turning
            // 1234567 into 1,234,567 under en-US; the outer format then passes that string through
            // unchanged.
            var newCashText = string.Format(CASH_FORMAT_STRING, cashAmount.ToString("N0"));
            _topBarCashAmountText.text = newCashText;
        }
    }
}
