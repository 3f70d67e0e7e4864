/*
 * Runs one island item upgrade, from the purchase request to the finished animation. Execute reads
 * the item and stops when it cannot go further or cannot be afforded; otherwise it locks input and
 * asks the missions service for the next level. ShowUpgrade writes the server's level into the
 * island data. It then plays the island animation, the shop refresh, the progress bar and
 * analytics in that order, each waiting for the previous promise. Finish or OnFailed unlocks
 * input, so every path that locked it unlocks it again.
 */
using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.AssetBundleManagment.IslandAssetBundlePackages;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework.Managers.Missions.BuildIsland;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Missions.BuildIsland;
using PirateKings.Framework.Views.BuildIsland;
using PirateKings.Managers.Analytics;
using strange.extensions.command.impl;
using UnityEngine;

namespace PirateKings.Framework.Commands.Missions.BuildIsland
{
    /// <summary>
    /// Buys the next level of an island item: without the cash for it the out-of-cash popup shows;
    /// otherwise the upgrade is sent and the server's answer is shown on the island, the shop, the
    /// cash and progress bars. A completed target leaves for the mission card.
    /// </summary>
    public class UpgradeIslandItemCommand : Command
    {
        [Inject] public IMissionsService MissionsService { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public IIslandDataRead IslandDataRead { get; set; }
        [Inject] public IIslandDataWrite IslandDataWrite { get; set; }
        [Inject] public IIslandView IslandView { get; set; }
        [Inject] public IBuildIslandShopView ShopView { get; set; }
        [Inject] public IBuildIslandUiManager UiManager { get; set; }
        [Inject] public IslandDataUpdatedSignal IslandDataUpdatedSignal { get; set; }
        [Inject] public GoFromBuildIslandToMissionCardSignal GoFromBuildIslandToMissionCardSignal { get; set; }

        private readonly UpgradeItemSignalData _signalData;
        /// <summary>
        /// _item and _price are set in Execute and read again by the callbacks after the island
        /// data has been updated.
        /// </summary>
        private IslandItemData _item;
        private long _price;

        public UpgradeIslandItemCommand(UpgradeItemSignalData signalData)
        {
            _signalData = signalData;
        }

        public override void Execute()
        {
            _item = IslandDataRead.GetIslandItem(_signalData.IslandItemType);
            // Returns before Retain, so the command ends at once, when the item is at the top
            // level or has no price for its current level. For example, level 3 with only three
            // prices has no index 3 to read.
            if (_item.ItemLevel >= IslandBundlePackage.MAX_ITEM_LEVEL || _item.ItemPrices == null || _item.ItemLevel >= _item.ItemPrices.Length)
            {
                return;
            }

            // The price at the current level's index buys the next level: an item at level 2 costs
            // ItemPrices[2] to reach level 3.
            _price = _item.ItemPrices[_item.ItemLevel];
            // Checked locally against the latest player image. The cash bar is later set from the
            // balance the server returns.
            if (CkmClient.LatestPlayerImage.Cash < _price)
            {
                UiManager.ShowOutOfCashPopup();
                return;
            }

            Retain();
            // Input stays locked from here until Finish or OnFailed unlocks it.
            UiManager.LockInput();
            MissionsService.UpgradeIslandItem(_signalData.MissionId, _signalData.TargetIndex, _item.ItemType, _item.ItemLevel + 1)
                .Done(ShowUpgrade, OnFailed);
        }

        private void ShowUpgrade(UpgradeIslandItemClientData result)
        {
            var itemType = _item.ItemType;
            // Island data is written first, so the read two lines below returns the upgraded item
            // for the shop and the analytics.
            IslandDataWrite.UpdateData(itemType, result.ItemLevel);
            UiManager.UpdateCashBar(result.UpdatedCashBalance);
            var upgradedItem = IslandDataRead.GetIslandItem(itemType);

            IslandView.UpgradeItem(itemType)
                .Then(() => ShopView.UpdateShopItem(upgradedItem, IslandDataRead.GetItemSpriteData(GetShopPreview(upgradedItem))))
                .Then(() =>
                {
                    ShopView.UpdateItemsEnabledState(IslandDataRead);
                    return UiManager.SetProgressBar(result.CurrentProgressValue, result.GoalValue);
                })
                .Then(() =>
                {
                    IslandDataUpdatedSignal.Dispatch(itemType);
                    var analyticsData = new MissionShopItemBoughtAnalyticsData(IslandDataRead.IslandItems, itemType, result.ItemLevel, _price, _item.ItemStatus == IslandItemStateType.Damaged);
                    AnalyticsManager.LogMissionShopItemBought(analyticsData);
                })
                .Done(() => Finish(result), OnFailed);
        }

        /// <summary>
        /// The shop shows the next level, as the scene's setup does.
        /// </summary>
        private static IslandItemData GetShopPreview(IslandItemData item)
        {
            // Capped at the top level: an item at level 2 previews level 3, but an item already at
            // the top level previews that same level again rather than one past it.
            var previewLevel = Mathf.Min(item.ItemLevel + 1, IslandBundlePackage.MAX_ITEM_LEVEL);
            return new IslandItemData(item.ItemType, item.ItemStatus, previewLevel, item.ItemPrices);
        }

        private void Finish(UpgradeIslandItemClientData result)
        {
            UiManager.UnlockInput();
            // Input is unlocked before leaving for the mission card, and Release comes last on
            // this path.
            if (result.IsTargetCompleted)
            {
                GoFromBuildIslandToMissionCardSignal.Dispatch(new ExitTargetSceneData { IsTargetCompleted = true, TargetType = MissionTargetType.BuildIsland });
            }

            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log("Island item upgrade failed: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            UiManager.UnlockInput();
            Fail();
        }
    }
}
