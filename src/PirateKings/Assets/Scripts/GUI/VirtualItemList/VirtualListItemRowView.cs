using System;
using MideRel.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.GUI.VirtualItemList
{
    /// <summary>
    /// One row of a VirtualItemList: its item, a text and up to two buttons that report the item.
    /// </summary>
    public class VirtualListItemRowView<T> : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private Button _leftButton;
        [SerializeField] private Button _rightButton;

        public event Action<T> LeftButtonClicked;
        public event Action<T> RightButtonClicked;

        public T Data { get; private set; }

        protected virtual void Awake()
        {
            _leftButton.onClick.AddListener(() => LeftButtonClicked.SafeInvoke(Data));
            _rightButton.onClick.AddListener(() => RightButtonClicked.SafeInvoke(Data));
        }

        public void SetData(T data, string text)
        {
            Data = data;
            _text.text = text;
        }
    }
}
