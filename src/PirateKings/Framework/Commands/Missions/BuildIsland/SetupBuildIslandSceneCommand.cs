/*
 * Fills the build-island scene from the island data: first the ground texture and one placed item
 * for each IslandItemType, then one shop entry for each type. Each shop entry pairs the item's
 * current data with sprite data for a preview. InitBuildIslandSceneSuccessSignal is dispatched
 * only after both passes finish, so its listeners see the island view and shop already filled.
 */
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Framework.Signals.Missions.BuildIsland;
using PirateKings.Framework.Views.BuildIsland;
using PirateKings.Utils.PirateKingsTK2D;
using strange.extensions.command.impl;
using UnityEngine;


namespace PirateKings.Framework.Commands.Missions.BuildIsland
{
    public class SetupBuildIslandSceneCommand : Command
    {
        [Inject] public IIslandDataRead IslandData { get; set; }
        [Inject] public IIslandView IslandView { get; set; }
        [Inject] public IBuildIslandShopView BuildIslandShopView { get; set; }
        [Inject] public InitBuildIslandSceneSuccessSignal InitBuildIslandSceneSuccessSignal { get; set; }


        public SetupBuildIslandSceneCommand()
        { }

        public override void Execute()
        {
            SetUpIsland();
            SetUpIslandShop();

            InitBuildIslandSceneSuccessSignal.Dispatch();
        }

        void SetUpIsland()
        {
            IslandView.SetGroundTexture(IslandData.GroundTexture);

            // Every declared IslandItemType value is passed to GetIslandItem and
            // GetIslandItemPosition, including any value added to the enum later.
            var itemTypes = System.Enum.GetValues(typeof(IslandItemType));
            foreach (IslandItemType islandItemType in itemTypes)
            {
                SetupIslandItem(islandItemType);
            }
        }

        void SetupIslandItem(IslandItemType islandItemType)
        {
            var itemData = IslandData.GetIslandItem(islandItemType);

            ItemPosition islandItemPosition = IslandData.GetIslandItemPosition(islandItemType);

            IslandView.SetItem(itemData, islandItemPosition);
        }

        void SetUpIslandShop()
        {
            var itemTypes = System.Enum.GetValues(typeof(IslandItemType));
            foreach (IslandItemType islandItemType in itemTypes)
            {
                SetupShopItem(islandItemType);
            }
        }

        void SetupShopItem(IslandItemType islandItemType)
        {
            IslandItemData itemData = IslandData.GetIslandItem(islandItemType);

            Tk2dToSpriteRenderData upgradedItemData;
            // A damaged item's preview uses its current data unchanged. Any other item previews
            // the next level, capped at 5: level 2 gives 3, and level 5 stays 5.
            if (itemData.ItemStatus == IslandItemStateType.Damaged)
            {
                upgradedItemData = IslandData.GetItemSpriteData(itemData);
            }
            else
            {
                int upgradedLevel = Mathf.Min(itemData.ItemLevel + 1, 5);

                // This copy keeps the item's type and status and changes only the level. It is
                // used just to look up the preview sprite.
                var upgradedData = new IslandItemData(itemData.ItemType, itemData.ItemStatus, upgradedLevel, null);
                upgradedItemData = IslandData.GetItemSpriteData(upgradedData);
            }

            BuildIslandShopView.SetUpShopItem(itemData, upgradedItemData);
        }
    }
}
