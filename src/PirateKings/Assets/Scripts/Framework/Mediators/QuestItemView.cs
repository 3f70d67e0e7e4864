using System;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes.PirateQuests;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Mediators
{
    /// <summary>
    /// One quest of its type: name, description, reward and progress, with a skip button while
    /// the quest runs and skipping is allowed, and a claim button once it is complete.
    /// </summary>
    public class QuestItemView : View
    {
        [SerializeField] private PirateQuestType _questType;
        [SerializeField] private TextMeshProUGUI _nameText;
        [SerializeField] private TextMeshProUGUI _descriptionText;
        [SerializeField] private TextMeshProUGUI _rewardText;
        [SerializeField] private TextMeshProUGUI _progressText;
        [SerializeField] private Button _skipButton;
        [SerializeField] private Button _claimButton;

        public event Action SkipClicked;
        public event Action ClaimClicked;

        public PirateQuestType QuestType
        {
            get { return _questType; }
        }

        protected override void Awake()
        {
            base.Awake();
            _skipButton.onClick.AddListener(() => SkipClicked.SafeInvoke());
            _claimButton.onClick.AddListener(() => ClaimClicked.SafeInvoke());
        }

        /// <summary>
        /// With no quest of this type the item shows nothing.
        /// </summary>
        public void SetQuest(PirateQuest quest, bool canSkip)
        {
            bool hasQuest = quest != null;
            _nameText.text = hasQuest ? quest.Name : string.Empty;
            _descriptionText.text = hasQuest ? quest.Description : string.Empty;
            _rewardText.text = hasQuest ? quest.QuestReward.Amount + " " + quest.QuestReward.RewardType : string.Empty;
            _progressText.text = hasQuest ? quest.QuestProgress + "/" + quest.QuestGoal : string.Empty;
            _skipButton.gameObject.SetActive(hasQuest && canSkip && !quest.IsCompleted);
            _claimButton.gameObject.SetActive(hasQuest && quest.IsCompleted);
        }

        public void SetButtonsInteractable(bool interactable)
        {
            _skipButton.interactable = interactable;
            _claimButton.interactable = interactable;
        }
    }
}
