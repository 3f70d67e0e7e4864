using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// The main screen's button that opens the album, with the count of the player's new cards.
    /// </summary>
    public class CollectionsNavButtonView : View
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _newIndicator;
        [SerializeField] private Text _newCardsText;

        public event Action Clicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => Clicked.SafeInvoke());
        }

        public void SetNewCardsCount(int newCards)
        {
            _newIndicator.SetActive(newCards > 0);
            _newCardsText.text = newCards.ToString();
        }
    }
}
