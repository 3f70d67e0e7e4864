/*
 * Answers the same requests as the remote getter from a CollectionsAssetBundle obtained through
 * GetCollectionsAssetBundle, with no download, so every promise it returns is already settled.
 * Each public method asks a private Editor* helper for one sub-bundle. The helper yields null when
 * the collections bundle is null. A non-null sub-bundle resolves the promise with the requested
 * field. Otherwise the promise is rejected with an exception that names the requested id. Card and
 * thumbnail requests also scan an array for a matching id.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
using PirateKings.Collections.AssetBundles.Card;
using PirateKings.Collections.AssetBundles.Card.Assets;
using PirateKings.Collections.AssetBundles.General;
using PirateKings.Collections.AssetBundles.Utils;
using RSG;
using System;
using UnityEngine;

namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.LocalAlbumsAssetBundleProviders
{
    public class LocalAlbumsAssetBundleProviderGetter : IAlbumsAssetBundleProviderGetter
    {
        private readonly string _albumId;

        public LocalAlbumsAssetBundleProviderGetter(string albumId)
        {
            _albumId = albumId;
        }

        /// <summary>
        /// Returns a promise that is settled at once: resolved with the album bundle's AlbumAssets,
        /// or rejected with an exception naming albumBundleData.Id. Callers attach Then and Catch
        /// exactly as they would to a pending remote promise.
        /// </summary>
        public IPromise<AlbumAssets> GetAlbumAssets(AssetBundleData albumBundleData)
        {
            IPromise<AlbumAssets> albumBundleLoadPromise;
            AlbumAssetBundle collectionsAssetBundle = EditorGetAlbumBundle();
            if (collectionsAssetBundle != null)
            {
                albumBundleLoadPromise = Promise<AlbumAssets>.Resolved(collectionsAssetBundle.AlbumAssets);
            }
            else
            {
                var exception = GetException(albumBundleData.Id);
                albumBundleLoadPromise = Promise<AlbumAssets>.Rejected(exception);
            }
            return albumBundleLoadPromise;
        }

        /// <summary>
        /// The icon asset comes from the single card general bundle. On failure the general
        /// bundle's id, not the album id, is reported.
        /// </summary>
        public IPromise<CardSetsIconAsset> GetCardSetsIconAssets(string albumId, AssetBundleData generalAssetsBundleData)
        {
            IPromise<CardSetsIconAsset> generalAssetsBundleLoadPromise;
            CardGeneralAssetBundle generalAssetBundle = EditorGetCardGeneralAssetBundle();
            if (generalAssetBundle != null)
            {
                generalAssetsBundleLoadPromise = Promise<CardSetsIconAsset>.Resolved(generalAssetBundle.CardSetsIconAsset);
            }
            else
            {
                var exception = GetException(generalAssetsBundleData.Id);
                generalAssetsBundleLoadPromise = Promise<CardSetsIconAsset>.Rejected(exception);
            }
            return generalAssetsBundleLoadPromise;
        }

        /// <summary>
        /// Reads the same album bundle as GetAlbumAssets but resolves with its off-season field, so
        /// the two methods succeed or fail together.
        /// </summary>
        public IPromise<AlbumOffSeasonAssets> GetAlbumOffSeasonAssets(AssetBundleData albumBundleData)
        {
            IPromise<AlbumOffSeasonAssets> albumOffSeasonAssetBundleLoadPromise;
            AlbumAssetBundle collectionsAssetBundle = EditorGetAlbumBundle();
            if (collectionsAssetBundle != null)
            {
                albumOffSeasonAssetBundleLoadPromise = Promise<AlbumOffSeasonAssets>.Resolved(collectionsAssetBundle.AlbumOffSeasonAssets);
            }
            else
            {
                Exception exception = GetException(albumBundleData.Id);
                albumOffSeasonAssetBundleLoadPromise = Promise<AlbumOffSeasonAssets>.Rejected(exception);
            }
            return albumOffSeasonAssetBundleLoadPromise;
        }

        /// <summary>
        /// Shares its source with GetCardSetsIconAssets. Both read the card general bundle and
        /// differ only in which field they resolve with.
        /// </summary>
        public IPromise<AssetBundles.General.CardGeneralAssets> GetAlbumGeneralAssets(string albumId, AssetBundleData generalAssetsBundleData)
        {
            IPromise<AssetBundles.General.CardGeneralAssets> generalAssetsBundleLoadPromise;
            CardGeneralAssetBundle generalAssetBundle = EditorGetCardGeneralAssetBundle();
            if (generalAssetBundle != null)
            {
                generalAssetsBundleLoadPromise = Promise<AssetBundles.General.CardGeneralAssets>.Resolved(generalAssetBundle.CardGeneralAssets);
            }
            else
            {
                var exception = GetException(generalAssetsBundleData.Id);
                generalAssetsBundleLoadPromise = Promise<AssetBundles.General.CardGeneralAssets>.Rejected(exception);
            }
            return generalAssetsBundleLoadPromise;
        }

        /// <summary>
        /// Scans the card bundles in order and resolves with the first whose CardAsset.CardId
        /// equals cardBundleData.Id. For example, with card ids [a, b], a request for b resolves on
        /// the second pass through the loop.
        /// </summary>
        public IPromise<CardAsset> GetCardAsset(string albumId, AssetBundleData cardBundleData)
        {
            CardAssetBundle[] cardAssetBundleArr = EditorGetCardAssetBundles();
            if (cardAssetBundleArr != null)
            {
                foreach (CardAssetBundle cardAssetBundle in cardAssetBundleArr)
                {
                    if (cardAssetBundle.CardAsset.CardId == cardBundleData.Id)
                    {
                        return Promise<CardAsset>.Resolved(cardAssetBundle.CardAsset);
                    }
                }
            }
            // Reached both when the array is null and when no card matched, so the two cases
            // produce the same error.
            var exception = GetException(cardBundleData.Id);
            return Promise<CardAsset>.Rejected(exception);
        }

        /// <summary>
        /// There is one pack bundle in the collections bundle and it is not matched against the
        /// request. packBundleData is used only for the id in the error message.
        /// </summary>
        public IPromise<AssetBundles.General.CardPackAssets> GetCardPackAssets(AssetBundleData packBundleData)
        {
            IPromise<AssetBundles.General.CardPackAssets> packAssetsBundleLoadPromise;
            PackAssetBundle packAssetBundle = EditorGetPackAssetBundles();
            if (packAssetBundle != null)
            {
                packAssetsBundleLoadPromise = Promise<AssetBundles.General.CardPackAssets>.Resolved(packAssetBundle.CardPackAssets);
            }
            else
            {
                var exception = GetException(packBundleData.Id);
                packAssetsBundleLoadPromise = Promise<AssetBundles.General.CardPackAssets>.Rejected(exception);
            }
            return packAssetsBundleLoadPromise;
        }

        /// <summary>
        /// The search key is the set id, so unlike the other methods the error names cardSetId and
        /// not the bundle id. The first thumbnails entry whose CardSetId matches is returned.
        /// </summary>
        public IPromise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets> GetCardSetThumbnailAssets(string cardSetId, AssetBundleData albumBundleData)
        {
            var collectionsAssetBundle = EditorGetAlbumBundle();
            if (collectionsAssetBundle != null)
            {
                var cardSetThumbnailsAssets = collectionsAssetBundle.SetThumbnailsAssets;
                foreach (var thumbnailsAsset in cardSetThumbnailsAssets)
                {
                    if (thumbnailsAsset.CardSetId == cardSetId)
                    {
                        return Promise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets>.Resolved(thumbnailsAsset);
                    }
                }
            }
            var exception = GetException(cardSetId);
            return Promise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets>.Rejected(exception);
        }

        /// <summary>
        /// Each Editor* helper unwraps one member of the collections bundle. A missing collections
        /// bundle becomes a null sub-bundle, so each public method needs only a single null check.
        /// </summary>
        private AlbumAssetBundle EditorGetAlbumBundle()
        {
            CollectionsAssetBundle collectionsAssetBundle = GetCollectionsAssetBundle();
            return collectionsAssetBundle == null ? null : collectionsAssetBundle.AlbumAssetBundle;
        }

        private CardAssetBundle[] EditorGetCardAssetBundles()
        {
            CollectionsAssetBundle collectionsAssetBundle = GetCollectionsAssetBundle();
            return collectionsAssetBundle == null ? null : collectionsAssetBundle.CardAssetBundles;
        }

        private PackAssetBundle EditorGetPackAssetBundles()
        {
            CollectionsAssetBundle collectionsAssetBundle = GetCollectionsAssetBundle();
            return collectionsAssetBundle == null ? null : collectionsAssetBundle.PackAssetBundle;
        }

        private CardGeneralAssetBundle EditorGetCardGeneralAssetBundle()
        {
            CollectionsAssetBundle collectionsAssetBundle = GetCollectionsAssetBundle();
            return collectionsAssetBundle == null ? null : collectionsAssetBundle.CardGeneralAssetBundle;
        }

        private CollectionsAssetBundle GetCollectionsAssetBundle()
        {
            return null;
        }

        /// <summary>
        /// Every rejection in this class is built here, so all the error messages share one format
        /// followed by the missing id.
        /// </summary>
        private static Exception GetException(string assetId)
        {
            return new Exception($"Editor did not find : {assetId}");
        }
    }
}
