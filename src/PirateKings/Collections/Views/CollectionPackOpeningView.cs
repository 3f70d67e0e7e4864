/*
 * Drives a pack opening by taps. ShowPackOpeningSequence shows the pack and trigger text, queues
 * the pack's cards in order, and returns a pending promise. Each tap on continue hides the pack
 * and reveals the next queued card. The tap that finds the queue empty hides the card and resolves
 * the promise. Calling ShowPackOpeningSequence again replaces the promise and the queue.
 */
using System.Collections.Generic;
using PirateKings.Collections.Commands.ShowPackCommands;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// Shows one pack with the text of what won it; each tap of continue reveals its next card, and
    /// the tap after the last card ends the pack.
    /// </summary>
    public class CollectionPackOpeningView : MonoBehaviour, ICollectionPackOpeningView
    {
        [SerializeField] private RawImage _packImage;
        [SerializeField] private Text _triggerText;
        [SerializeField] private RawImage _cardImage;
        [SerializeField] private RawImage _cardSetIcon;
        [SerializeField] private Text _cardAmountText;
        [SerializeField] private GameObject _newBadge;
        [SerializeField] private Button _continueButton;

        /// <summary>
        /// Cards still to be revealed, in the pack's order.
        /// </summary>
        private readonly Queue<CardData> _cardsToReveal = new Queue<CardData>();
        /// <summary>
        /// Pending while the pack is open; taps after it resolves are ignored.
        /// </summary>
        private Promise _packShown;

        private void Awake()
        {
            _cardImage.gameObject.SetActive(false);
            _continueButton.onClick.AddListener(OnContinueClicked);
        }

        public IPromise ShowPackOpeningSequence(CardPackData cardPackData)
        {
            _packShown = new Promise();
            _packImage.texture = cardPackData.PackTexture;
            _packImage.gameObject.SetActive(true);
            // A pack with no trigger text data shows empty text.
            _triggerText.text = cardPackData.TriggerTextData == null ? string.Empty : cardPackData.TriggerTextData.Text;
            _cardImage.gameObject.SetActive(false);
            // The queue is cleared first, so cards left from an earlier pack are not revealed.
            _cardsToReveal.Clear();
            foreach (CardData card in cardPackData.Cards)
            {
                _cardsToReveal.Enqueue(card);
            }
            return _packShown;
        }

        private void OnContinueClicked()
        {
            if (!_packShown.IsPending())
            {
                return;
            }

            // The first tap hides the pack image, and it stays hidden through the reveals.
            _packImage.gameObject.SetActive(false);
            // For example, with 3 cards, taps 1 to 3 reveal them and tap 4 resolves the promise.
            // An empty pack resolves on the first tap.
            if (_cardsToReveal.Count > 0)
            {
                RevealCard(_cardsToReveal.Dequeue());
                return;
            }

            _cardImage.gameObject.SetActive(false);
            _packShown.Resolve();
        }

        private void RevealCard(CardData card)
        {
            _cardImage.texture = card.CardTexture != null ? card.CardTexture : card.CardBackTexture;
            _cardSetIcon.texture = card.IconTexture;
            // The amount always shows here, even "x1".
            _cardAmountText.text = "x" + card.Amount;
            _newBadge.SetActive(card.IsNew);
            _cardImage.gameObject.SetActive(true);
        }
    }
}
