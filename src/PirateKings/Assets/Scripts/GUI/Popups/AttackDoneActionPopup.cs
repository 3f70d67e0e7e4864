/*
 * Animates the won amount in a button popup so the number overshoots, drops back, and settles on
 * the real value, then gives the text a brief scale bump. Each stage starts only when the previous
 * tween's promise resolves. The timings and multipliers are inspector values clamped by their
 * Range attributes.
 */
using UnityEngine;
using TMPro;
using RSG;
using PirateKings.Assets.Scripts.Framework.Helpers;

namespace PirateKings.Assets.Scripts.GUI.Popups
{
    public class AttackDoneActionPopup : ButtonActionPopup
    {
        [SerializeField]
        TextMeshProUGUI _whatWasDamagedMessageText;

        [SerializeField]
        TextMeshProUGUI _wonPrizeTextText;

        [SerializeField, Range(0.2f, 2f)]
        float _run1Time = 1.2f;

        [SerializeField, Range(0.2f, 2f)]
        float _run2Time = 0.8f;

        [SerializeField, Range(0.2f, 2f)]
        float _run3Time = 1f;

        [SerializeField, Range(1f, 1.5f)]
        float _scaleFactor = 1.2f;

        [SerializeField, Range(0.1f, 0.9f)]
        float _firstStartMultiplier = 0.6f;

        [SerializeField, Range(1f, 2f)]
        float _firstToMultiplier = 1.2f;

        [SerializeField, Range(0.1f, 0.9f)]
        float _secondToMultiplier = 0.8f;

        [SerializeField, Range(0.01f, 0.3f)]
        float _scaleBumpTime = 0.2f;

        public void SetAttackData(string messageText, string damageText, int wonAmount)
        {
            _messageText.text = messageText;
            _whatWasDamagedMessageText.text = damageText;

            // With the defaults, a wonAmount of 1000 counts 600 to 1200 over 1.2s, then 1200 to
            // 800 over 0.8s, then 800 to 1000 over 1s, then scales 1 to 1.2 and back over 0.2s
            // each.
            float firstStart = wonAmount * _firstStartMultiplier;
            float firstTo = wonAmount * _firstToMultiplier;
            float secondFrom = firstTo;
            float secondTo = wonAmount * _secondToMultiplier;
            float thirdFrom = secondTo;
            int thirdTo = wonAmount;

            ValueTweenHelper.Tween(firstStart, firstTo, _run1Time, RunTextProgress).Then(
            () => ValueTweenHelper.Tween(secondFrom, secondTo, _run2Time, RunTextProgress)).Then(
            () => ValueTweenHelper.Tween(thirdFrom, thirdTo, _run3Time, RunTextProgress)).Then(
            () => ValueTweenHelper.Tween(1, _scaleFactor, _scaleBumpTime, ScaleText)).Then(
            () => ValueTweenHelper.Tween(_scaleFactor, 1, _scaleBumpTime, ScaleText)).Done();
        }

        void ScaleText(float scale)
        {
            _wonPrizeTextText.transform.localScale = new Vector3(scale, scale, 1f);
        }

        /// <summary>
        /// The cast truncates, so a progress of 999.7 shows as $999.
        /// </summary>
        void RunTextProgress(float progress)
        {
            _wonPrizeTextText.text = string.Format("${0}", (int)progress);
        }
    }
}
