/*
 * Setup stores the set's index and fills in the icon and the progress text. A click on the button
 * calls GoToSetPage, which asks the page turner handler for that set's page.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using PirateKings.Collections.AssetBundles;

namespace PirateKings.Collections.Views.AlbumPage
{
    /// <summary>
    /// A set's icon on the album's index page, with its collected cards; tapping it turns to the
    /// set's page.
    /// </summary>
    public class AlbumPageCardSetIconViewBase : View
    {
        [Inject]
        public IAlbumPageTurnerHandler AlbumPageTurnerHandler { get; set; }

        [SerializeField] private Button _button;
        [SerializeField] private RawImage _icon;
        [SerializeField] private Text _progressText;

        private int _cardSetIndex;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(GoToSetPage);
        }

        public void Setup(int cardSetIndex, CardSetViewModel cardSet, CardSetIconAsset cardSetIconAsset)
        {
            _cardSetIndex = cardSetIndex;
            _icon.texture = cardSetIconAsset.IconTexture;
            // Shows collected over total, so a set with 4 of 10 cards collected reads "4/10".
            _progressText.text = cardSet.CollectedCardsCount + "/" + cardSet.Cards.Count;
        }

        public virtual void GoToSetPage()
        {
            // The handler turns to the set index plus one, since page 0 is the index page.
            AlbumPageTurnerHandler.OnSetIconPressed(_cardSetIndex);
        }
    }
}
