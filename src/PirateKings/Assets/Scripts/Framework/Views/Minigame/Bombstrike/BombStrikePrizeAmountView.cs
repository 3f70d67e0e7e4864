/*
 * Shows a prize amount as "+" followed by a thousands-grouped number, so 3000 becomes "+3,000"
 * with comma grouping. SetText returns an already-resolved promise.
 */
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike {
    public class BombStrikePrizeAmountView : MonoBehaviour {
        [SerializeField]
        TextMeshProUGUI _amountText;


        public IPromise SetText(long value) {
            _amountText.text = string.Format("+{0:N0}", value);

            return Promise.Resolved();
        }


        public void Destroy() {
            Destroy(gameObject);
        }
    }
}
