/*
 * Keeps the scroller's row of set icons. Setup destroys the previous icons and clones the hidden
 * prefab for each valid entry. Clicks on a set icon or on the index icon go to the injected
 * page-turner handler. Show and Hide only toggle the object and return promises that are already
 * resolved. SnapToIndex selects one set icon, and SnapToIndexPageIndex selects the index icon;
 * each leaves every other icon unselected.
 */
using System.Collections.Generic;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Collections.Views.CardSetPage
{
    /// <summary>
    /// The row of set icons over the set pages, with the index page's icon first; tapping an icon
    /// turns to that page.
    /// </summary>
    public class CardSetScrollerView : View, ICardSetScrollerView
    {
        [Inject]
        public IAlbumPageTurnerHandler AlbumPageTurnerHandler { get; set; }

        [SerializeField] private CardSetScrollerIndexIconView _indexIcon;
        [SerializeField] private Transform _iconsContainer;
        [SerializeField] private CardSetScrollerSetIconView _setIconPrefab;

        private readonly List<CardSetScrollerSetIconView> _setIcons = new List<CardSetScrollerSetIconView>();

        protected override void Awake()
        {
            base.Awake();
            // The prefab is a hidden template; only its clones are shown.
            _setIconPrefab.gameObject.SetActive(false);
            _indexIcon.Clicked += OnIndexIconClicked;
        }

        public void Setup(CardSetScrollerData cardSetScrollerData)
        {
            foreach (CardSetScrollerSetIconView icon in _setIcons)
            {
                Destroy(icon.gameObject);
            }
            _setIcons.Clear();

            foreach (CardSetScrollerIconData iconData in cardSetScrollerData.CardSetScrollerIconsData)
            {
                // Entries that fail IsValid are skipped, so _setIcons can hold fewer icons than
                // the data has entries.
                if (!iconData.IsValid())
                {
                    continue;
                }
                CardSetScrollerSetIconView icon = Instantiate(_setIconPrefab, _iconsContainer);
                icon.gameObject.SetActive(true);
                icon.Setup(iconData);
                icon.Clicked += OnSetIconClicked;
                _setIcons.Add(icon);
            }
        }

        public IPromise Show()
        {
            gameObject.SetActive(true);
            return Promise.Resolved();
        }

        public IPromise Hide()
        {
            gameObject.SetActive(false);
            return Promise.Resolved();
        }

        /// <summary>
        /// Selects the icon of the set at this index of the album.
        /// </summary>
        public void SnapToIndex(int offset)
        {
            _indexIcon.SetSelected(false);
            for (int i = 0; i < _setIcons.Count; i++)
            {
                _setIcons[i].SetSelected(i == offset);
            }
        }

        public void SnapToIndexPageIndex()
        {
            _indexIcon.SetSelected(true);
            foreach (CardSetScrollerSetIconView icon in _setIcons)
            {
                icon.SetSelected(false);
            }
        }

        private void OnSetIconClicked(int cardSetIndex)
        {
            // The index comes from the set's view model, not from the icon's place in the row.
            AlbumPageTurnerHandler.OnSetIconPressed(cardSetIndex);
        }

        private void OnIndexIconClicked()
        {
            AlbumPageTurnerHandler.OnIndexIconPressed();
        }
    }
}
