/*
 * Build-island shop view: it raises events for item clicks and for opening or closing, and it sets
 * up, updates and enables items from IslandItemData. UpdateShopItem returns a promise, unlike
 * SetUpShopItem, and UpdateItemsEnabledState takes the whole island data.
 */
using System;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Utils.PirateKingsTK2D;
using RSG;

namespace PirateKings.Framework.Views.BuildIsland
{
    public interface IBuildIslandShopView
    {
        event Action<IslandItemType> ItemClicked;
        event Action                 ShopOpened;
        event Action                 ShopClosed;

        void SetUpShopItem(IslandItemData islandItem, Tk2dToSpriteRenderData tk2DToSpriteRenderData);
        IPromise UpdateShopItem(IslandItemData islandItem, Tk2dToSpriteRenderData tk2DToSpriteRenderData);
        void UpdateEnabledState(IslandItemData islandItem);
        void UpdateItemsEnabledState(IIslandDataRead islandData);

        void PlayOpenCloseShopAnimation();

        void UpdateShopGoal(string text);
    }
}
