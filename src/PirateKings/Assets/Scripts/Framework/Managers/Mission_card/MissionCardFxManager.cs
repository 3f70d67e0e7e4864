using System.Collections.Generic;
using System.Text;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Managers.Mission_card
{
    /// <summary>
    /// The mission card's prize display: a completed target's chest prizes or the mission's grand
    /// prize, shown until the player collects them.
    /// </summary>
    public class MissionCardFxManager : MonoBehaviour
    {
        [SerializeField] private GameObject _prizesPanel;
        [SerializeField] private TextMeshProUGUI _prizesText;
        [SerializeField] private Button _collectButton;

        private Promise _prizesCollected;

        private void Awake()
        {
            _collectButton.onClick.AddListener(OnCollectClicked);
        }

        /// <summary>
        /// Resolves when the player collects the prizes.
        /// </summary>
        public IPromise ShowPrizes(List<MissionValuableGift> prizes)
        {
            var text = new StringBuilder();
            foreach (var prize in prizes)
            {
                text.AppendLine(prize.Type + " " + prize.Amount.ToString("N0"));
            }

            _prizesText.text = text.ToString().TrimEnd();
            _prizesPanel.SetActive(true);
            _prizesCollected = new Promise();
            return _prizesCollected;
        }

        private void OnCollectClicked()
        {
            _prizesPanel.SetActive(false);
            if (_prizesCollected.IsPending())
            {
                _prizesCollected.Resolve();
            }
        }
    }
}
