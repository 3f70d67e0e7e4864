/*
 * Forwards the typed name on save and a bare signal on skip. It also lets its owner show an error
 * text and enable or disable both buttons together.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Lets the player type a pirate name and save it, or skip naming.
    /// </summary>
    public class AvatarEnterNamePopupView : View
    {
        [SerializeField] private InputField _nameInputField;
        [SerializeField] private TextMeshProUGUI _errorText;
        [SerializeField] private Button _saveButton;
        [SerializeField] private Button _skipButton;

        public event Action<string> SaveButtonClicked;
        public event Action SkipButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // The text is read at click time, so whatever the field holds is sent, untrimmed; no
            // check on it happens here.
            _saveButton.onClick.AddListener(() => SaveButtonClicked.SafeInvoke(_nameInputField.text));
            _skipButton.onClick.AddListener(() => SkipButtonClicked.SafeInvoke());
        }

        public void ShowError(string message)
        {
            // Overwrites any earlier message; no other method here changes the error text.
            _errorText.text = message;
        }

        public void SetButtonsInteractable(bool interactable)
        {
            // Both buttons always change together, so one can't stay usable while the other is
            // locked.
            _saveButton.interactable = interactable;
            _skipButton.interactable = interactable;
        }
    }
}
