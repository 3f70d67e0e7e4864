/*
 * Builds and switches the album's pages. SetupAlbum fills the index page with its art, one icon
 * per set, the combined progress bar and a subscription to the timer. SetupCardSetPage rebuilds
 * the thumbnails of one set. The Show methods then choose which page is active, and show or hide
 * the injected scroller to match. Each setup destroys the views its previous call made before
 * cloning new ones from hidden prefabs, so setups can repeat. Clicks on the close button, on
 * thumbnails and on the card page's close are re-raised as this class's events, and the timer
 * subscription is dropped when it is replaced and on destroy.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Data;
using PirateKings.Collections.Models;
using PirateKings.Collections.Views.AlbumPage;
using PirateKings.Collections.Views.CardPage;
using PirateKings.Collections.Views.CardSetPage;
using PirateKings.Framework.Services.Timers;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// The album's pages: the index page with the album's art, timer and set icons, the page of one
    /// set with its cards, the info pages and the card page over them.
    /// </summary>
    public class AlbumViewManager : View, IAlbumViewManager
    {
        /// <summary>
        /// Must be set before ShowIndexPage, ShowCardSetPage, ShowInfoPage or
        /// SetupCardSetScrollerView run, since all of them call it without a null check.
        /// </summary>
        [Inject]
        public ICardSetScrollerView CardSetScrollerView { get; set; }

        [SerializeField] private Button _closeButton;

        [Header("Index page")]
        [SerializeField] private GameObject _indexPage;
        [SerializeField] private Image _albumLogo;
        [SerializeField] private Image _albumPattern;
        [SerializeField] private AlbumPageProgressBarView _progressBar;
        [SerializeField] private Text _timerText;
        [SerializeField] private Transform _cardSetIconsContainer;
        [SerializeField] private AlbumPageCardSetIconViewBase _cardSetIconPrefab;

        [Header("Set page")]
        [SerializeField] private GameObject _cardSetPage;
        [SerializeField] private RawImage _cardSetIcon;
        [SerializeField] private Text _cardSetProgressText;
        [SerializeField] private Transform _cardThumbnailsContainer;
        [SerializeField] private CardThumbnailView _cardThumbnailPrefab;

        [SerializeField] private CardPageView _cardPage;
        [SerializeField] private GameObject[] _infoPages;

        /// <summary>
        /// Clones made by SetupAlbum and SetupCardSetPage, kept so the next setup can destroy them
        /// first.
        /// </summary>
        private readonly List<AlbumPageCardSetIconViewBase> _cardSetIcons = new List<AlbumPageCardSetIconViewBase>();
        private readonly List<CardThumbnailView> _cardThumbnails = new List<CardThumbnailView>();
        /// <summary>
        /// The timer whose Tick this view is subscribed to, or null when there is none; StopTimer
        /// is the only place that unsubscribes.
        /// </summary>
        private ITimerObject _timer;

        public event Action CloseClicked;
        public event Action<string, Vector3> CardClicked;
        public event Action CardPageClosed;

        protected override void Awake()
        {
            base.Awake();
            // The prefabs stay in the scene as templates, so they are hidden and only their clones
            // show.
            _cardSetIconPrefab.gameObject.SetActive(false);
            _cardThumbnailPrefab.gameObject.SetActive(false);
            _cardPage.gameObject.SetActive(false);
            _cardSetPage.SetActive(false);
            // The lambdas read the event when they run, so handlers added to CloseClicked or
            // CardPageClosed after Awake still receive the clicks.
            _closeButton.onClick.AddListener(() => CloseClicked.SafeInvoke());
            _cardPage.Closed += () => CardPageClosed.SafeInvoke();
        }

        public void SetupAlbum(IndexPageData indexPageData, Sprite albumLogo, Sprite albumPattern)
        {
            _albumLogo.sprite = albumLogo;
            _albumPattern.sprite = albumPattern;

            AlbumViewModel album = indexPageData.AlbumViewModel;
            int collectedCards = 0;
            int totalCards = 0;
            // Old icons are destroyed before new ones are made, so calling SetupAlbum again does
            // not pile them up.
            ClearViews(_cardSetIcons);
            for (int i = 0; i < album.CardSets.Count; i++)
            {
                CardSetViewModel cardSet = album.CardSets[i];
                // The bar shows totals over every set; for example, sets at 3 of 9 and 5 of 9 give
                // 8 collected out of 18.
                collectedCards += cardSet.CollectedCardsCount;
                totalCards += cardSet.Cards.Count;

                AlbumPageCardSetIconViewBase icon = Instantiate(_cardSetIconPrefab, _cardSetIconsContainer);
                icon.gameObject.SetActive(true);
                // The loop index i is passed as the set's position in the album's list.
                icon.Setup(i, cardSet, indexPageData.CardSetsIconAsset.GetCardSetIconAssetByCardSetId(cardSet.CardSetId));
                _cardSetIcons.Add(icon);
            }
            _progressBar.Setup(indexPageData.AlbumAssets, collectedCards, totalCards);

            // The previous timer is unsubscribed first, so it cannot keep writing into _timerText.
            // A null TimerObject leaves the timer text as it was.
            StopTimer();
            _timer = indexPageData.TimerObject;
            if (_timer != null)
            {
                _timer.Tick += OnTimerTick;
            }
        }

        public void SetupCardSetPage(CardSetPageData cardSetPageData)
        {
            CardSetViewModel cardSet = cardSetPageData.CardSetViewModel;
            _cardSetIcon.texture = cardSetPageData.CardSetIconAsset.IconTexture;
            // For example, 4 collected out of 12 cards shows "4/12".
            _cardSetProgressText.text = cardSet.CollectedCardsCount + "/" + cardSet.Cards.Count;

            ClearViews(_cardThumbnails);
            foreach (CardViewModel card in cardSet.Cards)
            {
                // This is a linear search for each card. A card with no thumbnail entry gets null,
                // which the thumbnail view shows only for an owned card.
                CardThumbnailData thumbnail = cardSetPageData.CardSetThumbnailsAssets.CardThumbnails.Find(data => data.CardId == card.CardId);
                CardThumbnailView cardView = Instantiate(_cardThumbnailPrefab, _cardThumbnailsContainer);
                cardView.gameObject.SetActive(true);
                cardView.Setup(card, thumbnail == null ? null : thumbnail.Thumbnail, cardSetPageData.CardGeneralAssets.CardBackTexture);
                cardView.Clicked += OnCardClicked;
                _cardThumbnails.Add(cardView);
            }
        }

        public void ShowIndexPage()
        {
            ShowPage(_indexPage, -1);
            CardSetScrollerView.Hide();
        }

        public void ShowCardSetPage(int cardSetIndex)
        {
            ShowPage(_cardSetPage, -1);
            CardSetScrollerView.Show();
            CardSetScrollerView.SnapToIndex(cardSetIndex);
        }

        /// <summary>
        /// Only the card data and the thumbnail position reach the card page. The promise resolves
        /// when the card has grown into place or the page is closed.
        /// </summary>
        public IPromise ShowCard(CardViewModel cardViewModel, CardData cardData, Vector3 cardThumbnailPosition)
        {
            return _cardPage.Show(cardData, cardThumbnailPosition);
        }

        public void ShowInfoPage(int index)
        {
            // Null matches neither page, so both the index and set pages are hidden and only the
            // info page at index stays active.
            ShowPage(null, index);
            CardSetScrollerView.Hide();
        }

        public void SetupCardSetScrollerView(CardSetScrollerData cardSetScrollerData)
        {
            CardSetScrollerView.Setup(cardSetScrollerData);
        }

        protected override void OnDestroy()
        {
            StopTimer();
            base.OnDestroy();
        }

        /// <summary>
        /// Afterwards at most one of the index page, the set page or an info page is active. Pass
        /// -1 for no info page; any index outside _infoPages hides every info page.
        /// </summary>
        private void ShowPage(GameObject page, int infoPageIndex)
        {
            _indexPage.SetActive(page == _indexPage);
            _cardSetPage.SetActive(page == _cardSetPage);
            for (int i = 0; i < _infoPages.Length; i++)
            {
                _infoPages[i].SetActive(i == infoPageIndex);
            }
        }

        private void OnCardClicked(string cardId, Vector3 cardThumbnailPosition)
        {
            CardClicked.SafeInvoke(cardId, cardThumbnailPosition);
        }

        private void OnTimerTick(ulong remainingSeconds)
        {
            // For example, 93784 seconds gives "1d 02:03:04". Days is not padded, so it can run
            // past 9.
            TimeSpan remaining = TimeSpan.FromSeconds(remainingSeconds);
            _timerText.text = string.Format("{0}d {1:D2}:{2:D2}:{3:D2}", remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Tick -= OnTimerTick;
                _timer = null;
            }
        }

        /// <summary>
        /// Each view's GameObject is destroyed, then the list is emptied. Unity's Destroy takes
        /// effect at the end of the frame, so the objects are still there until then.
        /// </summary>
        private static void ClearViews<T>(List<T> views) where T : Component
        {
            foreach (T view in views)
            {
                Destroy(view.gameObject);
            }
            views.Clear();
        }
    }
}
