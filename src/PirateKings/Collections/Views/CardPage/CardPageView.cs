/*
 * Shows one card large. Show fills the card's image, set icon, amount and new badge, activates the
 * page and starts a coroutine that moves and scales the card from the thumbnail's position to the
 * page's; the coroutine resolves a promise when it is done. Close stops that coroutine, resolves
 * the promise through SafeResolve, hides the page and raises Closed.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views.CardPage
{
    /// <summary>
    /// One card shown big over its set's page; the card grows out of its thumbnail and stays until
    /// closed.
    /// </summary>
    public class CardPageView : MonoBehaviour
    {
        [SerializeField] private RawImage _cardImage;
        [SerializeField] private RawImage _cardSetIcon;
        [SerializeField] private Text _amountText;
        [SerializeField] private GameObject _newBadge;
        [SerializeField] private Button _closeButton;
        [SerializeField] private float _showDuration = 0.25f;

        private Promise _shown;

        public event Action Closed;

        private void Awake()
        {
            _closeButton.onClick.AddListener(Close);
        }

        /// <summary>
        /// Resolves once the card has reached its place.
        /// </summary>
        public IPromise Show(CardData cardData, Vector3 cardThumbnailPosition)
        {
            // A card with no texture of its own shows the card back.
            _cardImage.texture = cardData.CardTexture != null ? cardData.CardTexture : cardData.CardBackTexture;
            _cardSetIcon.texture = cardData.IconTexture;
            // The amount appears only for duplicates, such as "x3".
            _amountText.text = cardData.HasDuplicates ? "x" + cardData.Amount : string.Empty;
            _newBadge.SetActive(cardData.IsNew);
            gameObject.SetActive(true);

            // Each Show makes a new promise, and Close resolves only the most recent one.
            _shown = new Promise();
            StartCoroutine(GrowFromThumbnail(cardThumbnailPosition, _shown));
            return _shown;
        }

        private IEnumerator GrowFromThumbnail(Vector3 cardThumbnailPosition, Promise shown)
        {
            Transform card = _cardImage.transform;
            // The target is the page's own position, read once when the animation starts.
            Vector3 place = transform.position;
            float startTime = Time.time;
            while (Time.time - startTime < _showDuration)
            {
                // Progress runs from 0 up to just below 1. For example, 0.125 s into a 0.25 s
                // show, the card is midway and at half scale.
                float progress = (Time.time - startTime) / _showDuration;
                card.position = Vector3.Lerp(cardThumbnailPosition, place, progress);
                card.localScale = Vector3.one * progress;
                yield return null;
            }
            // The loop exits before progress reaches 1, so the final position and scale are set
            // here.
            card.position = place;
            card.localScale = Vector3.one;
            shown.Resolve();
        }

        private void Close()
        {
            // Stopping the grow animation keeps it from moving the card or resolving the promise
            // after the page is hidden.
            StopAllCoroutines();
            _shown.SafeResolve();
            gameObject.SetActive(false);
            Closed.SafeInvoke();
        }
    }
}
