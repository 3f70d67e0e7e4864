/*
 * Splits island data access into two interfaces. The read interface exposes the level, ground
 * texture and items keyed by IslandItemType, plus per-item position and sprite lookups. The write
 * interface fills everything from a bundle package and an item map, then changes one item's level.
 * IslandItemStateType numbers its states from one.
 */
namespace PirateKings.Framework.DataTypes.BuildIsland
{
    using PirateKings.AssetBundleManagment.IslandAssetBundlePackages;
    using PirateKings.Utils.PirateKingsTK2D;
    using System.Collections.Generic;

    using UnityEngine;

    public enum IslandItemStateType
    {
        Intact = 1,
        Damaged = 2,
        Destroyed = 3
    }

    public interface IIslandDataRead
    {
        int IslandLevel { get; }

        Texture2D GroundTexture { get; }

        IslandItemData GetIslandItem(IslandItemType islandItemType);

        ItemPosition GetIslandItemPosition(IslandItemType islandItemType);

        Tk2dToSpriteRenderData GetItemSpriteData(IslandItemData itemData);

        Dictionary<IslandItemType, IslandItemData> IslandItems { get; }
    }

    public interface IIslandDataWrite
    {
        void InitData(IslandBundlePackage bundlePackage, Dictionary<IslandItemType, IslandItemData> islandItems, int islandLevel);

        void UpdateData(IslandItemType itemType, int newItemLevel);
    }
}
