/*
 * Callers add one item per powerup through AddItem, which spawns the prefab under the container
 * and tags it with its type. The close button only raises CloseClicked; the store is hidden only
 * when Close is called.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework
{
    /// <summary>
    /// The powerups store: an item for each powerup it sells, made from the item prefab, and a close
    /// button.
    /// </summary>
    public class PowerupStoreView : View
    {
        [SerializeField] private PowerupStoreItemView _itemPrefab;
        [SerializeField] private Transform _itemsContainer;
        [SerializeField] private Button _closeButton;
        [SerializeField] private PowerupTypeToSprite[] _icons;

        public event Action CloseClicked;

        public PowerupTypeToSprite[] Icons
        {
            get { return _icons; }
        }

        protected override void Awake()
        {
            base.Awake();
            _closeButton.onClick.AddListener(() => CloseClicked.SafeInvoke());
        }

        public PowerupStoreItemView AddItem(PowerupType type)
        {
            // worldPositionStays set to false makes the new item take its placement from the
            // container rather than keep the prefab's world position.
            PowerupStoreItemView item = Instantiate(_itemPrefab, _itemsContainer, false);
            item.PowerupType = type;
            return item;
        }

        public void Close()
        {
            // Deactivating rather than destroying keeps the spawned items on the object for when
            // it is shown again.
            gameObject.SetActive(false);
        }
    }
}
