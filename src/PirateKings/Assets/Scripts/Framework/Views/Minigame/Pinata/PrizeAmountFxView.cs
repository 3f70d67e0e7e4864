/*
 * Shows a prize as "+" followed by grouped digits, e.g. +1,500 for 1500, then returns an already
 * resolved promise for chaining.
 */
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata
{
    public class PrizeAmountFxView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _amountText;

        public IPromise SetText(long value)
        {
            _amountText.text = $"+{value:N0}";
            return Promise.Resolved();
        }
    }
}
