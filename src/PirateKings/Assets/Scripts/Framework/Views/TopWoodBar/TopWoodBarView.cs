using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.TopWoodBar
{
    /// <summary>
    /// The wood bar at the top of the screen: one content at a time (the contents are held in
    /// TopWoodBarContentType order), the content's icon, its left and right toggle buttons, the
    /// ribbon and the sale timer.
    /// </summary>
    public class TopWoodBarView : MonoBehaviour
    {
        private const string RIBBON_STATE_INT_NAME = "ribbon_state";

        [SerializeField] private GameObject _bar;
        [SerializeField] private Image _contentIcon;
        [SerializeField] private GameObject[] _contents;
        [SerializeField] private Toggle _leftButton;
        [SerializeField] private Toggle _rightButton;
        [SerializeField] private TextMeshProUGUI _leftButtonText;
        [SerializeField] private TextMeshProUGUI _rightButtonText;
        [SerializeField] private Button _ribbonButton;
        [SerializeField] private Animator _ribbonAnimator;
        [SerializeField] private ShopTimer _shopTimer;

        /// <summary>
        /// The index of the button turned on: 0 is the left one, 1 the right one.
        /// </summary>
        public event Action<int> ButtonClicked;
        public event Action RibbonClicked;

        public ShopTimer ShopTimer
        {
            get { return _shopTimer; }
        }

        private void Awake()
        {
            _leftButton.onValueChanged.AddListener(isOn => OnButtonValueChanged(0, isOn));
            _rightButton.onValueChanged.AddListener(isOn => OnButtonValueChanged(1, isOn));
            _ribbonButton.onClick.AddListener(() => RibbonClicked.SafeInvoke());
            _bar.SetActive(false);
        }

        public void SetOpen(bool isOpen)
        {
            _bar.SetActive(isOpen);
        }

        /// <summary>
        /// Shows the content of that type alone and returns it; null when the bar holds none.
        /// </summary>
        public ITopWoodBarContent ShowContent(TopWoodBarContentType contentType)
        {
            ITopWoodBarContent shown = null;
            for (int i = 0; i < _contents.Length; i++)
            {
                bool isShown = i == (int)contentType;
                _contents[i].SetActive(isShown);
                if (isShown)
                {
                    shown = _contents[i].GetComponent<ITopWoodBarContent>();
                }
            }

            return shown;
        }

        public void HideContents()
        {
            foreach (GameObject content in _contents)
            {
                content.SetActive(false);
            }
        }

        public void SetContentIcon(Sprite icon)
        {
            _contentIcon.sprite = icon;
        }

        /// <summary>
        /// Without buttons data both buttons hide.
        /// </summary>
        public void SetButtons(List<TopWoodBarButtonData> buttons)
        {
            SetButton(_leftButton, _leftButtonText, buttons != null && buttons.Count > 0 ? buttons[0] : null);
            SetButton(_rightButton, _rightButtonText, buttons != null && buttons.Count > 1 ? buttons[1] : null);
        }

        public void SetToggleButton(int buttonIndex, bool isOn)
        {
            Toggle button = buttonIndex == 0 ? _leftButton : _rightButton;
            button.SetIsOnWithoutNotify(isOn);
        }

        public void SetRibbonState(TopWoodBarRibbonState state)
        {
            _ribbonAnimator.TrySetInt(RIBBON_STATE_INT_NAME, (int)state);
        }

        private static void SetButton(Toggle button, TextMeshProUGUI text, TopWoodBarButtonData data)
        {
            button.gameObject.SetActive(data != null);
            if (data != null)
            {
                text.text = data.Text;
                button.SetIsOnWithoutNotify(data.IsPressed);
            }
        }

        private void OnButtonValueChanged(int buttonIndex, bool isOn)
        {
            if (isOn)
            {
                SetToggleButton(1 - buttonIndex, false);
                ButtonClicked.SafeInvoke(buttonIndex);
            }
        }
    }
}
