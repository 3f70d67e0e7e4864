using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// Explains auto spin: its ignition time, and while it is locked, the message that tells how
    /// to unlock it.
    /// </summary>
    public class AutoSpinTutorialPopupView : View
    {
        [SerializeField] private GameObject _lockedContainer;
        [SerializeField] private TextMeshProUGUI _unlockMessageText;
        [SerializeField] private TextMeshProUGUI _ignitionTimeText;
        [SerializeField] private Button _closeButton;

        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        public void InitializeView(bool isLocked, string unlockMessage, int ignitionTime)
        {
            _lockedContainer.SetActive(isLocked);
            _unlockMessageText.text = unlockMessage;
            _ignitionTimeText.text = ignitionTime.ToString();
        }
    }
}
