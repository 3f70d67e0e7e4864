/*
 * Opens the album page for one card. Execute locks all input and page turning and shows the
 * loader. SetupCardPage then looks up the card, its set and its album, and starts three asset
 * loads in parallel, each filling a field of one shared CardData. When all three have finished,
 * the loader is hidden and AlbumViewManager shows the card. An error is logged and runs OnFail,
 * which undoes the locks and the loader. The command stays retained until Release or Fail.
 */
using PirateKings.Collections.Data;
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.Card.Assets;
using PirateKings.Collections.AssetBundles.General;
using PirateKings.Collections.AssetProvider;
using PirateKings.Collections.Models;
using PirateKings.Collections.Views;
using PirateKings.Collections.Views.CardPage;
using PirateKings.Framework.Services;
using PirateKings.Input;
using PirateKings.Utils;
using RSG;
using strange.extensions.command.impl;
using UnityEngine;
using Debugger = PirateKings.Assets.Scripts.Utils.Debugger;

namespace PirateKings.Collections.Commands
{
    public class SetupCardCommand : Command
    {
        #region Injections

        [Inject]
        public IAlbumViewManager AlbumViewManager { get; set; }

        [Inject]
        public ICollectionsService CollectionsService { get; set; }

        [Inject]
        public IAlbumsAssetProvider AlbumsAssetProvider { get; set; }

        [Inject]
        public ISimpleInputManager SimpleInputManager { get; set; }

        [Inject]
        public IAlbumPageTurnerHandler AlbumPageTurnerHandler { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        #endregion

        /// <summary>
        /// Both values are copied from the signal data at construction; the thumbnail position is
        /// passed through to ShowCard unchanged.
        /// </summary>
        private readonly string _cardId;
        private readonly Vector3 _cardThumbnailPosition;

        public SetupCardCommand(SetupCardSignalData setupCardSignalData)
        {
            _cardId = setupCardSignalData.CardId;
            _cardThumbnailPosition = setupCardSignalData.CardThumbnailPosition;
        }

        public override void Execute()
        {
            Retain();
            SimpleInputManager.LockInput(InputLockModes.Everything);
            AlbumPageTurnerHandler.LockPageTurning();
            PopupManager.ShowLoader();
            SetupCardPage();
        }

        private void SetupCardPage()
        {
            // Album, card and set are all looked up by id from the collections service before any
            // asset is requested.
            var albumId = CollectionsService.GetAlbumOfACard(_cardId).AlbumId;
            var cardViewModel = CollectionsService.GetCardById(_cardId);
            var cardSetViewModel = CollectionsService.GetCardSetById(cardViewModel.CardSetId);
            
            // CardData starts with state flags only; its textures are assigned by the fill methods
            // below.
            var cardData = new CardData(cardViewModel.IsNew,cardViewModel.HasDuplicates, cardViewModel.Amount, cardViewModel.Rarity, cardViewModel.CardType);

            // Promise.All waits for all three loads. They write to different fields of cardData,
            // so their completion order does not matter. Any rejection skips HideLoader and
            // ShowCard and goes to the Catch.
            Promise.All(FillPageDataWithCardSetsIconAssets(albumId, cardSetViewModel.CardSetId, cardData),
                    FillPageDataWithAlbumGeneralAssets(albumId, cardData),
                    TryFillPageDataWithCardImage(cardViewModel.HasCard, cardData))
                .Then(() => PopupManager.HideLoader())
                .Then(() =>
                    AlbumViewManager.ShowCard(cardViewModel, cardData, _cardThumbnailPosition))
                .Catch(exception =>
                {
                    var log = string.Format("Card Page View setup failed, exception: {0}", exception);
                    Debugger.Log(log, Debugger.LogLevelType.Error, Assets.Scripts.Utils.LogEntryCategory.Collections);
                    OnFail();
                })
                .Done(() => OnSuccess(cardViewModel));
        }

        private void OnSuccess(CardViewModel card)
        {
            // Page turning is not unlocked here; of the two exit paths, only OnFail unlocks it.
            SimpleInputManager.UnlockInput(InputLockModes.Everything);
            AnalyticsManager.SendAlbumCardClickEvent(card);
            Release();
        }

        private void OnFail()
        {
            SimpleInputManager.UnlockInput(InputLockModes.Everything);
            AlbumPageTurnerHandler.UnlockPageTurning();
            PopupManager.HideLoader();
            // Fail ends the command as failed instead of calling Release.
            Fail();
        }

        private IPromise FillPageDataWithCardSetsIconAssets(string albumId, string cardSetId, CardData cardPageData)
        {
            // Wrapping the provider call in a new promise means the returned promise settles only
            // after IconTexture has been assigned, or rejects with the provider's exception.
            var donePromise = new Promise();
            // The album's general asset bundle is the source for both the set icons and the card
            // back, so both fill methods fetch the same bundle data.
            var assetBundleData = CollectionsService.GetAlbumGeneralAssetBundleById(albumId);
            
            AlbumsAssetProvider.GetCardSetsIconAssets(albumId, assetBundleData)
                .Then(asset =>
                {
                    cardPageData.IconTexture = asset.GetCardSetIconAssetByCardSetId(cardSetId).IconTexture;
                    donePromise.SafeResolve();
                })
                .Catch(exception => donePromise.SafeReject(exception));

            return donePromise;
        }

        private IPromise FillPageDataWithAlbumGeneralAssets(string albumId, CardData cardPageData)
        {
            var donePromise = new Promise();
            var assetBundleData = CollectionsService.GetAlbumGeneralAssetBundleById(albumId);
            
            AlbumsAssetProvider.GetAlbumGeneralAssets(albumId, assetBundleData)
            .Then(asset =>
            {
                cardPageData.CardBackTexture = asset.CardBackTexture;
                donePromise.SafeResolve();
            })
            .Catch(exception => donePromise.SafeReject(exception));

            return donePromise;
        }

        private IPromise TryFillPageDataWithCardImage(bool hasCard, CardData cardPageData)
        {
            // When HasCard is false, no image is loaded; the already resolved promise keeps
            // Promise.All from waiting on it.
            if (hasCard)
            {
                return FillPageDataWithCardImage(cardPageData);
            }
            else
            {
                return Promise.Resolved();
            }
        }

        private IPromise FillPageDataWithCardImage(CardData cardPageData)
        {
            var donePromise = new Promise();
            // The card is looked up again by _cardId, and its album id and bundle version identify
            // the card's own asset bundle.
            var cardViewModel = CollectionsService.GetCardById(_cardId);
            var albumId = cardViewModel.AlbumId;
            var assetBundleData = new AssetBundleData(_cardId,cardViewModel.CardAssetBundleVersion);
            AlbumsAssetProvider.GetCardAsset(albumId, assetBundleData)
            .Then(asset =>
            {
                // A null asset leaves CardTexture unset but still resolves, so the page is shown
                // without the card image.
                if (asset != null)
                {
                    cardPageData.CardTexture = asset.CardTexture;
                }

                donePromise.SafeResolve();
            })
            .Catch(exception => donePromise.SafeReject(exception));

            return donePromise;
        }
    }
}
