/*
 * OnRegister creates the mediator's own CardSetPageAssetGetter, subscribes to the view's and page
 * turner handler's events, and starts the album setup. OnRemove drops the same subscriptions.
 * Setup loads the album assets and then the set icons, one after the other, into an IndexPageData,
 * and ShowAlbum runs only after both. The album view model is kept in _album so later page turns
 * can map a page number to a set. Page 0 is the index, pages 1 to n are the sets, and the
 * handler's info page is the last.
 */
using System;
using System.Linq;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.AssetProvider;
using PirateKings.Collections.Commands;
using PirateKings.Collections.Data;
using PirateKings.Collections.Signals;
using PirateKings.Collections.Views;
using PirateKings.Collections.Views.AlbumPage;
using PirateKings.Collections.Views.CardSetPage;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Collections.Mediators
{
    /// <summary>
    /// Shows the viewed album once its art has loaded: the index page, the set scroller, the book's
    /// pages and, while the tutorial is on, its guided set icons; then it opens the book. Each page
    /// turn shows that page, loading a set's page first. Cards open their page, and closing the
    /// album returns to the main scene; so does an album whose art fails to load.
    /// </summary>
    public class AlbumViewMediator : Mediator
    {
        [Inject] public AlbumViewManager View { get; set; }
        [Inject] public ICollectionsService CollectionsService { get; set; }
        [Inject] public IAlbumsAssetProvider AlbumsAssetProvider { get; set; }
        [Inject] public IAlbumPageTurnerHandler AlbumPageTurnerHandler { get; set; }
        [Inject] public IAlbumPageTutorialViewManager AlbumPageTutorialViewManager { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        [Inject] public SetupCardSignal SetupCardSignal { get; set; }
        [Inject] public AlbumToMainSceneSignal AlbumToMainSceneSignal { get; set; }

        private CardSetPageAssetGetter _cardSetPageAssetGetter;
        private AlbumViewModel _album;

        public override void OnRegister()
        {
            _cardSetPageAssetGetter = new CardSetPageAssetGetter(AlbumsAssetProvider, CollectionsService);
            View.CloseClicked += OnCloseClicked;
            View.CardClicked += OnCardClicked;
            View.CardPageClosed += OnCardPageClosed;
            AlbumPageTurnerHandler.TurnPageEnd += OnTurnPageEnd;
            // Subscriptions are in place before setup, so the page-turn events after the book
            // opens are already handled.
            SetupAlbum();
        }

        public override void OnRemove()
        {
            View.CloseClicked -= OnCloseClicked;
            View.CardClicked -= OnCardClicked;
            View.CardPageClosed -= OnCardPageClosed;
            AlbumPageTurnerHandler.TurnPageEnd -= OnTurnPageEnd;
        }

        private void SetupAlbum()
        {
            string albumId = CollectionsService.CurrentlyViewedAlbumId;
            _album = CollectionsService.GetAlbumById(albumId);
            IndexPageData indexPageData = new IndexPageData
            {
                AlbumViewModel = _album,
                TimerObject = CollectionsService.ActiveAlbumTimer
            };

            // Starting from a resolved promise puts the whole chain under Catch, including
            // exceptions thrown while starting the first load.
            Promise.Resolved()
                .Then(() => AlbumsAssetProvider.GetAlbumAssets(CollectionsService.GetAlbumAssetBundleById(albumId)))
                .Then(albumAssets =>
                {
                    indexPageData.AlbumAssets = albumAssets;
                    return AlbumsAssetProvider.GetCardSetsIconAssets(albumId, CollectionsService.GetAlbumGeneralAssetBundleById(albumId));
                })
                .Then(cardSetsIconAsset =>
                {
                    indexPageData.CardSetsIconAsset = cardSetsIconAsset;
                    // ShowAlbum runs inside the chain, so an exception it throws also ends in
                    // OnSetupAlbumFailed and returns to the main scene.
                    ShowAlbum(indexPageData);
                })
                .Catch(OnSetupAlbumFailed);
        }

        private void ShowAlbum(IndexPageData indexPageData)
        {
            View.SetupAlbum(indexPageData, indexPageData.AlbumAssets.AlbumLogo, indexPageData.AlbumAssets.AlbumPattern);
            // Scroller icons follow the album's set order, each matched to its icon by set id.
            CardSetScrollerIconData[] scrollerIcons = _album.CardSets
                .Select(cardSet => new CardSetScrollerIconData(indexPageData.CardSetsIconAsset.GetCardSetIconAssetByCardSetId(cardSet.CardSetId), cardSet))
                .ToArray();
            View.SetupCardSetScrollerView(new CardSetScrollerData(scrollerIcons));
            // The handler is set up before the book opens, which gives it the set count plus the
            // index and info pages.
            AlbumPageTurnerHandler.Setup(_album.CardSets);
            if (!LoginResponseContainer.IsCollectionsTutorialCompleted)
            {
                AlbumPageTutorialViewManager.Setup(_album.CardSets, indexPageData.CardSetsIconAsset, CollectionsService.AlbumStatus);
            }
            View.ShowIndexPage();
            // The loader is hidden only here, once everything is shown, or on failure.
            PopupManager.HideLoader();
            AlbumPageTurnerHandler.OpenBook();
        }

        private void OnSetupAlbumFailed(Exception exception)
        {
            Debugger.Log("Album setup failed: " + exception, Debugger.LogLevelType.Error, LogEntryCategory.Collections);
            PopupManager.HideLoader();
            AlbumToMainSceneSignal.Dispatch();
        }

        private void OnTurnPageEnd(int page)
        {
            // With 5 sets, page 0 is the index, pages 1 to 5 are the sets and page 6 is info; page
            // 3 shows the set at index 2.
            if (page == 0)
            {
                View.ShowIndexPage();
            }
            else if (AlbumPageTurnerHandler.IsOnInfoPage)
            {
                View.ShowInfoPage(0);
            }
            else
            {
                ShowCardSetPage(page - 1);
            }
        }

        private void ShowCardSetPage(int cardSetIndex)
        {
            // Turning stays locked while the set's assets load and is unlocked on success and on
            // failure alike. Without the unlock in Catch, the arrows would stay off.
            AlbumPageTurnerHandler.LockPageTurning();
            _cardSetPageAssetGetter.GetCardSetPageData(_album.CardSets[cardSetIndex])
                .Then(cardSetPageData =>
                {
                    View.SetupCardSetPage(cardSetPageData);
                    View.ShowCardSetPage(cardSetIndex);
                    AlbumPageTurnerHandler.UnlockPageTurning();
                })
                .Catch(exception =>
                {
                    // A failed load is only logged; the album stays open on the page it turned to.
                    Debugger.Log("Set page failed: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Collections);
                    AlbumPageTurnerHandler.UnlockPageTurning();
                });
        }

        private void OnCardClicked(string cardId, Vector3 cardThumbnailPosition)
        {
            SetupCardSignal.Dispatch(new SetupCardSignalData(cardId, cardThumbnailPosition));
        }

        private void OnCardPageClosed()
        {
            // Re-enables page turning once the card page closes.
            AlbumPageTurnerHandler.UnlockPageTurning();
        }

        private void OnCloseClicked()
        {
            AlbumToMainSceneSignal.Dispatch();
        }
    }
}
