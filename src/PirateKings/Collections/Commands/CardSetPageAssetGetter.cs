/*
 * Builds the data for one card set page by running four asset-filling steps in parallel against a
 * single shared CardSetPageData, and returns a promise for it. The returned promise resolves with
 * that object only once all four steps have resolved. If any step rejects, the failure is logged
 * to Crashlytics and the debug log, and the returned promise is rejected with the same exception.
 * The asset provider and collections service come in through the constructor and are held for the
 * lifetime of the getter.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.General;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Data;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
using PirateKings.Collections.AssetProvider;
using PirateKings.Collections.Models;
using PirateKings.Collections.Types;
using PirateKings.Collections.Utils;
using PirateKings.Collections.Views.CardSetPage;
using PirateKings.Utils;
using RSG;
using System;

namespace PirateKings.Collections.Commands
{
    public partial class CardSetPageAssetGetter
    {
        IAlbumsAssetProvider _albumsAssetProvider;
        ICollectionsService _collectionsService;

        public CardSetPageAssetGetter(IAlbumsAssetProvider albumsAssetProvider, ICollectionsService collectionsService)
        {
            _albumsAssetProvider = albumsAssetProvider;
            _collectionsService = collectionsService;
        }

        public IPromise<CardSetPageData> GetCardSetPageData(CardSetViewModel cardSetViewModel)
        {
            Promise<CardSetPageData> getCardSetPageDataPromise = new Promise<CardSetPageData>();

            // The view model is stored before any fill step starts, so it is present on the
            // resolved result; all four steps receive this same instance.
            CardSetPageData cardSetPageData = new CardSetPageData();
            cardSetPageData.CardSetViewModel = cardSetViewModel;

            // Promise.All rejects as soon as any one of the steps rejects, which sends control to
            // the Catch below instead of resolving the page data.
            Promise.All(
                FillCardSetDataWithAlbumAssets(cardSetViewModel.AlbumId, cardSetPageData),
                FillCardSetDataWithCardSetsIconAssets(cardSetViewModel.AlbumId, cardSetPageData),
                FillCardSetDataWithCardSetThumbnailAssets(cardSetViewModel.CardSetId, cardSetPageData),
                FillCardSetPageDataWithAlbumGeneralAssets(cardSetViewModel.AlbumId, cardSetPageData)
                )
                .Then(() =>
                {
                    getCardSetPageDataPromise.SafeResolve(cardSetPageData);
                })
                .Catch(exception =>
                {
                    OnSetupAlbumFail(exception, getCardSetPageDataPromise);
                });

            return getCardSetPageDataPromise;
        }

        void OnSetupAlbumFail(Exception exception, Promise<CardSetPageData> promise)
        {
            string debugMessage = String.Format("Failed to get Card Page Assets, exception: {0}", exception.ToString());
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Collections, "CardSetPageAssetGetter", debugMessage);
            Debugger.Log(debugMessage, Debugger.LogLevelType.Error ,LogEntryCategory.Collections);
            promise.Reject(exception);
        }
    }
}
