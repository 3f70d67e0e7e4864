using System;
using System.Collections.Generic;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Assets.Scripts.GUI.TopWoodBar.Leaderboard
{
    /// <summary>
    /// The leaderboard's rows, copies of one row template, and the player's own row pinned at the
    /// player's index. The list fills no row itself: it asks for each through ItemNeedRefresh.
    /// </summary>
    public class LeaderboardItemList : MonoBehaviour
    {
        [SerializeField] private LeaderBoardItem _itemTemplate;
        [SerializeField] private Transform _content;
        [SerializeField] private LeaderBoardItem _mainPlayerItem;

        private readonly List<LeaderBoardItem> _items = new List<LeaderBoardItem>();

        public event Action<SimplePlayer, int> ItemClicked;
        /// <summary>
        /// The row to fill, and whether it is the player's own row.
        /// </summary>
        public event Action<LeaderBoardItem, bool> ItemNeedRefresh;

        public IList<LeaderBoardItem> Items
        {
            get { return _items; }
        }

        public LeaderBoardItem MainPlayerItem
        {
            get { return _mainPlayerItem; }
        }

        private void Awake()
        {
            _itemTemplate.gameObject.SetActive(false);
            _mainPlayerItem.Clicked += OnItemClicked;
        }

        public void Init(int itemsCount, int currentPlayerIndex)
        {
            while (_items.Count < itemsCount)
            {
                LeaderBoardItem item = Instantiate(_itemTemplate, _content, false);
                item.Clicked += OnItemClicked;
                _items.Add(item);
            }

            for (int i = 0; i < _items.Count; i++)
            {
                bool isUsed = i < itemsCount;
                _items[i].gameObject.SetActive(isUsed);
                if (isUsed)
                {
                    _items[i].Index = i;
                    ItemNeedRefresh.SafeInvoke(_items[i], false);
                }
            }

            _mainPlayerItem.Index = currentPlayerIndex;
            ItemNeedRefresh.SafeInvoke(_mainPlayerItem, true);
        }

        private void OnItemClicked(SimplePlayer player, int index)
        {
            ItemClicked.SafeInvoke(player, index);
        }
    }
}
