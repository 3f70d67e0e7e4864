using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.PremiumStore
{
    /// <summary>
    /// Top wood bar content of the premium store: one row, copied from a template, for each package
    /// on sale. It has no wood bar buttons.
    /// </summary>
    public class PremiumStoreView : View, ITopWoodBarContent
    {
        [SerializeField] private Sprite _topWoodBarIcon;
        [SerializeField] private PremiumStoreItemView _itemTemplate;
        [SerializeField] private Transform _content;

        private readonly List<PremiumStoreItemView> _items = new List<PremiumStoreItemView>();

        public event Action<string> BuyClicked;

        public Sprite TopWoodBarIcon
        {
            get { return _topWoodBarIcon; }
        }

        public List<TopWoodBarButtonData> Buttons { get; private set; } = new List<TopWoodBarButtonData>();

        public IList<PremiumStoreItemView> Items
        {
            get { return _items; }
        }

        protected override void Awake()
        {
            base.Awake();
            _itemTemplate.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the packages, given as internal ID and formatted price, in order.
        /// </summary>
        public void SetItems(IList<KeyValuePair<string, string>> packages)
        {
            while (_items.Count < packages.Count)
            {
                PremiumStoreItemView item = Instantiate(_itemTemplate, _content, false);
                item.BuyClicked += internalId => BuyClicked.SafeInvoke(internalId);
                _items.Add(item);
            }

            for (int i = 0; i < _items.Count; i++)
            {
                bool isUsed = i < packages.Count;
                _items[i].gameObject.SetActive(isUsed);
                if (isUsed)
                {
                    _items[i].SetItem(packages[i].Key, packages[i].Value);
                }
            }
        }
    }
}
