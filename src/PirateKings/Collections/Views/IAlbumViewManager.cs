/*
 * Drives album presentation. SetupAlbum takes index page data plus logo and pattern sprites, other
 * setup methods take per-page data, and Show methods switch pages by index. ShowCard returns a
 * promise for a card's view model, data and thumbnail position.
 */
namespace PirateKings.Collections.Views
{
    using RSG;
    using Models;
    using UnityEngine;
    using AlbumPage;
    using CardPage;
    using CardSetPage;

    public interface IAlbumViewManager
    {
        void SetupAlbum(IndexPageData indexPageData, Sprite albumLogo, Sprite albumPattern);

        void SetupCardSetPage(CardSetPageData cardSetPageData);

        void ShowIndexPage();

        void ShowCardSetPage(int cardSetIndex);

        IPromise ShowCard(CardViewModel cardViewModel, CardData cardData, Vector3 cardThumbnailPosition);

        void ShowInfoPage(int index);

        void SetupCardSetScrollerView(CardSetScrollerData cardSetScrollerData);
    }
}
