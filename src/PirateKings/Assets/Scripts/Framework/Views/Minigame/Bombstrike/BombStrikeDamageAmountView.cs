/*
 * Shows a damage amount as a minus sign followed by a thousands-grouped number, and can destroy
 * its own GameObject.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike {
    public class BombStrikeDamageAmountView : MonoBehaviour {
        [SerializeField]
        TextMeshProUGUI _amountText;


        public IPromise SetText(long value) {
            // N0 groups digits by the current culture, so 12500 shows as "-12,500" with comma
            // grouping; the returned promise is already resolved.
            _amountText.text = string.Format("-{0:N0}", value);

            return Promise.Resolved();
        }


        public void Destroy() {
            Destroy(gameObject);
        }
    }
}
