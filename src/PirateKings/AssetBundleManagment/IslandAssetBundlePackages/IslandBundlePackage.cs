using System.Collections.Generic;
using MideRel.DownloadableContent.Data;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Utils.PirateKingsTK2D;
using UnityEngine;

namespace PirateKings.AssetBundleManagment.IslandAssetBundlePackages
{
    /// <summary>
    /// An island level's pictures from its asset bundle: the ground, the atlas of its items (one row
    /// per item and state, one column per level) and where each item stands.
    /// </summary>
    public class IslandBundlePackage
    {
        public const int MAX_ITEM_LEVEL = 5;

        private const int STATES_AMOUNT = 3;

        [BundleMember("ground")]
        public Texture2D GroundTexture { get; set; }

        [BundleMember("items")]
        public Texture2D ItemsAtlas { get; set; }

        /// <summary>
        /// Indexed by item type; an item without an entry stands at the ground's centre.
        /// </summary>
        [BundleMember("positions")]
        public List<ItemPosition> ItemPositions { get; set; }

        public ItemPosition GetItemPosition(IslandItemType itemType)
        {
            var index = (int)itemType;
            if (ItemPositions != null && index < ItemPositions.Count)
            {
                return ItemPositions[index];
            }

            return new ItemPosition(Vector3.zero, index);
        }

        public Tk2dToSpriteRenderData GetItemSpriteData(IslandItemType itemType, IslandItemStateType itemState, int itemLevel)
        {
            var rows = System.Enum.GetValues(typeof(IslandItemType)).Length * STATES_AMOUNT;
            var row = (int)itemType * STATES_AMOUNT + (int)itemState - 1;
            var cellWidth = 1f / (MAX_ITEM_LEVEL + 1);
            var cellHeight = 1f / rows;
            var rect = new Rect(Mathf.Clamp(itemLevel, 0, MAX_ITEM_LEVEL) * cellWidth, row * cellHeight, cellWidth, cellHeight);
            return new Tk2dToSpriteRenderData(ItemsAtlas, rect);
        }
    }
}
