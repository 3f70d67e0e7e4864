/*
 * Runs the view side of a three-chest reward pick. Clicks from each MGAPChestView pass through
 * OnChestClicked, which accepts only the first single-touch pick, stores its index, starts the
 * selection animation and raises ChestSelected. RevealRewards then fills every chest with either
 * the won reward or a missed one, feeds the claim screen and plays the reveal animation for the
 * won reward's type. Claiming disables the button and plays the claimed animation, and the
 * animations controller's ConsumeRewardTriggered is relayed out as ConsumeTriggered. Subscriptions
 * are made in Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.MGAP_3Chests
{
    public class MiniGameAfterPurchase3ChestsView : View
    {
        /// <summary>
        /// -1 means no chest has been picked yet; any other value locks out further picks.
        /// </summary>
        private const int INITIAL_SELECTED_CHEST_INDEX = -1;
        
        [SerializeField] private MGAPChestView[] _chests;
        [SerializeField] private MGAPChestContentsView _selectedChestContents;
        [SerializeField] private MGAPChestContentsView[] _chestsContents;
        [SerializeField] private MGAPChestClaimScreen _claimScreen;
        private int _selectedChestIndex = INITIAL_SELECTED_CHEST_INDEX;
        [SerializeField] private MGAPChestsAnimationsController _animationsController;
        [SerializeField] private Button _claimButton;
        public event Action ChestSelected;
        public event Action ConsumeTriggered;
        public event Action FlowCompleted;

        #region Unity and CodeSugar
        protected override void Awake()
        {
            base.Awake();
            SubscribeToEvents();
        }

        protected override void OnDestroy()
        {
            UnsubscribeFromEvents();
            base.OnDestroy();
        }
        #endregion

        #region Public api
        /// <summary>
        /// Must follow a chest selection, because SetChestsContents indexes _chestsContents with
        /// _selectedChestIndex, which is still -1 before a pick.
        /// </summary>
        public void RevealRewards(MiniGameAfterPurchase3ChestsReward data)
        {
            MiniGameAfterPurchaseRewardType rewardType = data.RewardWon.GetRewardType();
            SetChestsContents(data);
            _claimScreen.UpdateView(data.RewardWon);
            _animationsController.PlayRevealAnimation(rewardType);
        }
        /// <summary>
        /// Turning the button off first keeps a second tap from replaying the claimed animation.
        /// </summary>
        public void OnClaimButtonClick()
        {
            _claimButton.interactable = false;
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.UIClick);
            _animationsController.PlayClaimedAnimation();
        }
        
        public void ConsumeRewardTriggered()
        {
            ConsumeTriggered.SafeInvoke();
        }

        public void OnFlowCompleted()
        {
            FlowCompleted.SafeInvoke();
        }
        #endregion

        #region Private methods

        private void SubscribeToEvents()
        {
            foreach (MGAPChestView chest in _chests)
            {
                chest.ChestClicked += OnChestClicked;
            }
            _animationsController.SubscribeToEvents();
            _animationsController.ConsumeRewardTriggered += ConsumeRewardTriggered;
            _animationsController.AnimationSequenceCompleted += FlowCompleted;
        }
        
        private void UnsubscribeFromEvents()
        {
            foreach (MGAPChestView chest in _chests)
            {
                chest.ChestClicked -= OnChestClicked;
            }
            _animationsController.UnsubscribeFromEvents();
            _animationsController.ConsumeRewardTriggered -= ConsumeRewardTriggered;
            _animationsController.AnimationSequenceCompleted -= FlowCompleted;
        }

        private void OnChestClicked(int chestIndex)
        { 
            // Example: a first tap on chest 2 stores 2 and animates it; any later tap, or a tap
            // made while two fingers touch the screen, returns early.
            bool didPlayerSelectChest = _selectedChestIndex != INITIAL_SELECTED_CHEST_INDEX;
            bool isMultiTouch = UnityEngine.Input.touchCount > 1;
            if (isMultiTouch || didPlayerSelectChest)
            {
                return;
            }

            _selectedChestIndex = chestIndex;
            _animationsController.PlayChestSelectedAnimation(chestIndex);
            ChestSelected.SafeInvoke();
        }

        private void SetChestsContents(MiniGameAfterPurchase3ChestsReward data)
        {
            MiniGameAfterPurchaseChestReward wonRewardLocal = data.RewardWon;
            // Copied into a queue so missed rewards are handed out in list order; it needs at
            // least one entry per unselected chest, or Dequeue throws InvalidOperationException.
            var missedRewardsLocal = new Queue<MiniGameAfterPurchaseChestReward>(data.RewardsMissed);
            
            // The separate selected-chest display also shows the won reward.
            _selectedChestContents.SetContents(wonRewardLocal);
            
            // set selected chest content with won reward
            _chestsContents[_selectedChestIndex].SetContents(wonRewardLocal);
            // Example with three chests and chest 1 selected: chest 0 gets the first missed reward
            // and chest 2 gets the second.
            for (int index = 0; index < _chestsContents.Length; index++)
            {
                if(index == _selectedChestIndex) continue;
                MiniGameAfterPurchaseChestReward missedRewardData = missedRewardsLocal.Dequeue();
                _chestsContents[index].SetContents(missedRewardData);
            }
        }

        #endregion
    }
}
