/*
 * Shows a reward chest for the race. Both public calls pass their own title to one shared routine.
 * That routine moves the chest to the given world position, writes the title and one line per
 * reward, opens the panel and returns a pending promise. The collect button hides the panel and
 * settles that promise, so callers chain on it to continue once the player collects.
 */
using System.Linq;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
    /// <summary>
    /// Opens a chest where the race shows it, lists its rewards, and is done when the player
    /// collects them.
    /// </summary>
    public class RaceChestsView : MonoBehaviour, IRaceChestsView
    {
        [SerializeField]
        private GameObject _chestPanel;

        [SerializeField]
        private Transform _chestTransform;

        [SerializeField]
        private TextMeshProUGUI _titleText;

        [SerializeField]
        private TextMeshProUGUI _rewardsText;

        [SerializeField]
        private Button _collectButton;

        [SerializeField]
        private string _milestoneChestTitle = "Milestone chest";

        [SerializeField]
        private string _grandPrizeChestTitle = "Grand prize";

        /// <summary>
        /// Holds only the latest chest's promise. Showing a second chest before collecting replaces
        /// it, and the button then settles just the newer one.
        /// </summary>
        private Promise _collectPromise;

        private void Awake()
        {
            _chestPanel.SetActive(false);
            // Hooked once in Awake, so the panel starts hidden and the button is subscribed a
            // single time.
            _collectButton.onClick.AddListener(OnCollectClicked);
        }

        public IPromise ShowMilestoneChest(RaceValuableGift[] rewards, Vector3 originPosition)
        {
            return ShowChest(_milestoneChestTitle, rewards, originPosition);
        }

        public IPromise ShowGrandPrizeChest(RaceValuableGift[] rewards, Vector3 originPosition)
        {
            return ShowChest(_grandPrizeChestTitle, rewards, originPosition);
        }

        private IPromise ShowChest(string title, RaceValuableGift[] rewards, Vector3 originPosition)
        {
            _collectPromise = new Promise();
            _chestTransform.position = originPosition;
            _titleText.text = title;
            _rewardsText.text = string.Join("\n", rewards.Select(reward => reward.ToString()));
            _chestPanel.SetActive(true);
            return _collectPromise;
        }

        private void OnCollectClicked()
        {
            _chestPanel.SetActive(false);
            _collectPromise?.SafeResolve();
        }
    }
}
