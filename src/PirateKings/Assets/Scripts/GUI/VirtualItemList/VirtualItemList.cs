using System;
using System.Collections.Generic;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Assets.Scripts.GUI.VirtualItemList
{
    /// <summary>
    /// A list with one row, made from the row prefab, for each item; a row's button clicks come
    /// out as the list's events with the row's item.
    /// </summary>
    public class VirtualItemList<T> : MonoBehaviour
    {
        [SerializeField] private VirtualListItemRowView<T> _rowPrefab;
        [SerializeField] private Transform _content;

        private readonly List<VirtualListItemRowView<T>> _rows = new List<VirtualListItemRowView<T>>();

        public event Action<T> LeftButtonClicked;
        public event Action<T> RightButtonClicked;

        public void Init(IList<T> items, Func<T, string> textOf)
        {
            foreach (VirtualListItemRowView<T> row in _rows)
            {
                Destroy(row.gameObject);
            }
            _rows.Clear();

            foreach (T item in items)
            {
                VirtualListItemRowView<T> row = Instantiate(_rowPrefab, _content);
                row.SetData(item, textOf(item));
                row.LeftButtonClicked += data => LeftButtonClicked.SafeInvoke(data);
                row.RightButtonClicked += data => RightButtonClicked.SafeInvoke(data);
                _rows.Add(row);
            }
        }
    }
}
