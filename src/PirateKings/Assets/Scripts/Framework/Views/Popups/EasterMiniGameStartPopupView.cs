using System;
using MideRel.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// The pick-until-fail game's opening popup; its button closes it and starts the game.
    /// </summary>
    public class EasterMiniGameStartPopupView : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        public event Action ButtonClicked;

        private void Awake()
        {
            _button.onClick.AddListener(OnButtonClicked);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        private void OnButtonClicked()
        {
            gameObject.SetActive(false);
            ButtonClicked.SafeInvoke();
        }
    }
}
