/*
 * Island view that places items at positions, sets the ground texture, and upgrades an item type
 * through a promise.
 */
using PirateKings.Framework.DataTypes.BuildIsland;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Views.BuildIsland
{
    public interface IIslandView
    {
        IPromise UpgradeItem(IslandItemType islandItemType);
        void SetGroundTexture(Texture2D texture2D);
        void SetItem(IslandItemData islandItem, ItemPosition itemPosition);
    }
}
