/*
 * A set page's card slot. Setup picks the thumbnail or the card back and fills the amount and new
 * badge, and a tap reports the card's id with the slot's current position.
 */
using System;
using MideRel.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views.CardSetPage
{
    /// <summary>
    /// A card on its set's page: its thumbnail once owned, the card back until then.
    /// </summary>
    public class CardThumbnailView : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private RawImage _thumbnail;
        [SerializeField] private Text _amountText;
        [SerializeField] private GameObject _newBadge;

        private string _cardId;

        public event Action<string, Vector3> Clicked;

        private void Awake()
        {
            // The position is read at tap time, so the card page grows from where the thumbnail is
            // now.
            _button.onClick.AddListener(() => Clicked.SafeInvoke(_cardId, transform.position));
        }

        public void Setup(CardViewModel card, Texture thumbnail, Texture cardBack)
        {
            _cardId = card.CardId;
            // An unowned card always shows cardBack, whatever thumbnail is passed in.
            _thumbnail.texture = card.HasCard ? thumbnail : cardBack;
            _amountText.text = card.HasDuplicates ? "x" + card.Amount : string.Empty;
            _newBadge.SetActive(card.IsNew);
        }
    }
}
