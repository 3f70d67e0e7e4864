/*
 * While the album is the current one, Setup clones the hidden icon template once per set under the
 * icon container. Each clone gets its set index, view model and icon. OnCardSetIconClicked
 * destroys every clone, empties the list and dispatches EndCollectionsTutorialSignal. The info
 * button dispatches the signal that opens the tutorial info popup.
 */
using System.Collections.Generic;
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.Signals;
using PirateKings.Collections.Types;
using PirateKings.Collections.Views.AlbumPage;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// The tutorial's part in the album: while the current album shows its index page the first
    /// time, the set icons are guided ones, and tapping one ends the tutorial. The info button
    /// opens the tutorial's info popup.
    /// </summary>
    public class AlbumPageTutorialViewManager : View, IAlbumPageTutorialViewManager
    {
        [Inject]
        public EndCollectionsTutorialSignal EndCollectionsTutorialSignal { get; set; }
        [Inject]
        public OpenCollectionsTutorialInfoPopupSignal OpenCollectionsTutorialInfoPopupSignal { get; set; }

        [SerializeField] private Transform _cardSetIconsContainer;
        [SerializeField] private AlbumPageTutorialCardSetIconView _cardSetIconPrefab;
        [SerializeField] private Button _infoButton;

        private readonly List<AlbumPageTutorialCardSetIconView> _cardSetIcons = new List<AlbumPageTutorialCardSetIconView>();

        protected override void Awake()
        {
            base.Awake();
            // The template is hidden so only its clones show.
            _cardSetIconPrefab.gameObject.SetActive(false);
            _infoButton.onClick.AddListener(OnInfoButtonClicked);
        }

        public void Setup(List<CardSetViewModel> cardSets, CardSetsIconAsset cardSetIconAsset, AlbumStateType albumStateType)
        {
            // Albums in any other state get no guided icons.
            if (albumStateType != AlbumStateType.Current)
            {
                return;
            }

            for (int i = 0; i < cardSets.Count; i++)
            {
                AlbumPageTutorialCardSetIconView icon = Instantiate(_cardSetIconPrefab, _cardSetIconsContainer);
                // A clone copies the template's inactive state, so it is switched on here.
                icon.gameObject.SetActive(true);
                // Index i follows set order, which matches the set's page order in the book.
                icon.Setup(i, cardSets[i], cardSetIconAsset.GetCardSetIconAssetByCardSetId(cardSets[i].CardSetId));
                _cardSetIcons.Add(icon);
            }
        }

        public void OnCardSetIconClicked()
        {
            foreach (AlbumPageTutorialCardSetIconView icon in _cardSetIcons)
            {
                Destroy(icon.gameObject);
            }
            // Destroy only takes effect at the end of the frame, so clearing the list keeps a
            // later call from touching the destroyed icons.
            _cardSetIcons.Clear();
            EndCollectionsTutorialSignal.Dispatch();
        }

        public void OnInfoButtonClicked()
        {
            OpenCollectionsTutorialInfoPopupSignal.Dispatch();
        }
    }
}
