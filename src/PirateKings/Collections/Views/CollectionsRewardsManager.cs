/*
 * Shows completion prizes one at a time. ShowSetAndAlbumCompleteAnimations queues one display
 * action per set prize and then per album prize, and shows the first straight away. Each claim tap
 * shows the next one. The claim tap that finds the queue empty hides the panel and resolves the
 * returned promise. A new call replaces both the queue and the promise.
 */
using System;
using System.Collections.Generic;
using PirateKings.Collections.Definitions;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// Shows each completed set's prize, then each completed album's, one at a time; claiming the
    /// last one ends the animations.
    /// </summary>
    public class CollectionsRewardsManager : MonoBehaviour, ICollectionsRewardsManager
    {
        [SerializeField] private GameObject _rewardPanel;
        [SerializeField] private RawImage _rewardIcon;
        [SerializeField] private Text _rewardText;
        [SerializeField] private Button _claimButton;

        /// <summary>
        /// Each entry, when called, fills the panel for one prize.
        /// </summary>
        private readonly Queue<Action> _rewardsToShow = new Queue<Action>();
        private Promise _rewardsShown;

        private void Awake()
        {
            _rewardPanel.SetActive(false);
            _claimButton.onClick.AddListener(ShowNextReward);
        }

        public IPromise ShowSetAndAlbumCompleteAnimations(CollectionsRewardsData collectionsRewardsData)
        {
            _rewardsShown = new Promise();
            _rewardsToShow.Clear();
            // Set prizes are queued before album prizes, so all of them show first.
            foreach (CompletionPrizeDefinition prize in collectionsRewardsData.SetsCompletionPrizes)
            {
                // With no icon asset, a set prize shows with no icon.
                Texture icon = collectionsRewardsData.CardSetsIconAsset == null
                    ? null
                    : collectionsRewardsData.CardSetsIconAsset.GetCardSetIconAssetByCardSetId(prize.Id).IconTexture;
                // The lambda captures these per-prize locals, holding the values read when the
                // prize is queued.
                int spins = prize.Spins;
                _rewardsToShow.Enqueue(() => ShowReward(icon, spins));
            }
            foreach (CompletionPrizeDefinition prize in collectionsRewardsData.AlbumsCompletionPrizes)
            {
                // Every album prize uses the same album logo, or no icon when there are no album
                // assets.
                Texture icon = collectionsRewardsData.AlbumAssets == null ? null : collectionsRewardsData.AlbumAssets.AlbumLogo.texture;
                int spins = prize.Spins;
                _rewardsToShow.Enqueue(() => ShowReward(icon, spins));
            }
            // With no prizes at all, this resolves at once, so the returned promise is already
            // settled.
            ShowNextReward();
            return _rewardsShown;
        }

        private void ShowNextReward()
        {
            // Claim taps after the last prize do nothing.
            if (!_rewardsShown.IsPending())
            {
                return;
            }

            if (_rewardsToShow.Count == 0)
            {
                _rewardPanel.SetActive(false);
                _rewardsShown.Resolve();
                return;
            }

            _rewardsToShow.Dequeue()();
        }

        private void ShowReward(Texture icon, int spins)
        {
            _rewardIcon.texture = icon;
            // For example, a prize of 50 spins reads "+50".
            _rewardText.text = "+" + spins;
            _rewardPanel.SetActive(true);
        }
    }
}
