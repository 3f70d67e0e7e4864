using System.Collections.Generic;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Game.Events;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Views.BuildIsland
{
    /// <summary>
    /// The island of the build-island target: its ground and one sprite for each item, drawn at the
    /// item's level and state.
    /// </summary>
    public class IslandView : MonoBehaviour, IIslandView
    {
        [SerializeField] private SpriteRenderer _ground;
        [SerializeField] private Transform _itemsRoot;

        private readonly Dictionary<IslandItemType, SpriteRenderer> _items = new Dictionary<IslandItemType, SpriteRenderer>();

        [Inject]
        public IIslandDataRead IslandData { get; set; }

        [Inject]
        public IPirateKingsAnimationsEventBus AnimationsEventBus { get; set; }

        public void SetGroundTexture(Texture2D texture2D)
        {
            _ground.sprite = texture2D == null ? null : Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
        }

        public void SetItem(IslandItemData islandItem, ItemPosition itemPosition)
        {
            SpriteRenderer itemRenderer;
            if (!_items.TryGetValue(islandItem.ItemType, out itemRenderer))
            {
                var itemObject = new GameObject(islandItem.ItemType.ToString());
                itemObject.transform.SetParent(_itemsRoot, false);
                itemRenderer = itemObject.AddComponent<SpriteRenderer>();
                _items[islandItem.ItemType] = itemRenderer;
            }

            itemRenderer.transform.localPosition = itemPosition.Position;
            itemRenderer.sortingOrder = itemPosition.SortingOrder;
            itemRenderer.sprite = IslandData.GetItemSpriteData(islandItem).CreateSprite();
        }

        /// <summary>
        /// Draws the item as the island data now holds it, and tells that its build has played.
        /// </summary>
        public IPromise UpgradeItem(IslandItemType islandItemType)
        {
            SetItem(IslandData.GetIslandItem(islandItemType), IslandData.GetIslandItemPosition(islandItemType));
            AnimationsEventBus.ReportBuildIslandItemAnimationCompleted();
            return Promise.Resolved();
        }
    }
}
