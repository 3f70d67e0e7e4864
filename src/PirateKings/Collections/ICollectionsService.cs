/*
 * Declares the central collections service. It exposes read-only state such as initialization, the
 * current album, the card inventory and an active album timer. Its local lookups largely mirror
 * ICardInventoryMap, and its remote calls return RSG promises. Regions separate local methods,
 * which return data directly, from remote ones, which complete asynchronously.
 */
namespace PirateKings.Collections
{
    using System.Collections.Generic;
    using Definitions;
    using UnityEngine;
    using Framework.Services.Timers;
    using RSG;

    using Data;
    using Models;
    using AssetBundles;
    using AssetBundles.Card.Assets;
    using Types;

    public interface ICollectionsService
    {
        bool IsInitialized { get; }

        bool IsCollectionsHidden { get; }

        string CurrentAlbumId { get; }

        Dictionary<string, BaseCardDefinition> CardsInventory { get; }

        TriggerTextData LastTriggerTextData { get; }

        ITimerObject ActiveAlbumTimer { get; }

        #region ActiveAlbumTimer
        void StartActiveAlbumTimer();

        #endregion

        #region local methods
        void CacheCardAmounts();

        void AddUnclaimedPacks(List<PackDefinition> packs, TriggerTextData textData);

        /// <summary>
        /// A void counterpart, in the local region, to the promise-returning GetAlbumsLiteData in
        /// the remote region.
        /// </summary>
        void GetInitialAlbumsLiteData();

        List<string> VisibleAlbums { get; }

        int VisibleAlbumsCount { get; }

        /// <summary>
        /// Settable, unlike CurrentAlbumId and the other identity properties, which are read-only.
        /// </summary>
        string CurrentlyViewedAlbumId { get; set; }

        /// <summary>
        /// Can be set directly, and is also reported through NotifyAlbumStatusChanged, which takes
        /// the same AlbumStateType.
        /// </summary>
        AlbumStateType AlbumStatus { get; set; }

        void AddAlbum(AlbumDefinition albumDefinition);
  
        AlbumViewModel GetAlbumOfCardSet(string cardSetId);

        AlbumViewModel GetAlbumOfACard(string cardId);

        AlbumViewModel GetAlbumById(string albumId);

        CardSetViewModel GetSetOfACard(string cardId);

        CardSetViewModel GetCardSetById(string cardSetId);

        List<CardViewModel> GetCardsOfAlbum(string albumId);

        List<CardViewModel> GetCardsByIds(List<string> cardIds);

        CardViewModel GetCardById(string cardId);

        AssetBundleData GetAlbumAssetBundleById(string albumId);

        AssetBundleData GetAlbumGeneralAssetBundleById(string albumId);

        PendingRewards GetPendingRewards();

        List<PackDefinition> GetUnclaimedPacks();

        #endregion

        #region remote methods

        /// <summary>
        /// Remote calls return a non-generic IPromise, which carries no value. Callers learn only
        /// of completion or failure, and read any fetched data through the service's other members.
        /// </summary>
        IPromise GetAlbumsLiteData();

        IPromise GetAlbumData();

        IPromise EndCollectionsTutorial();

        #endregion

        void NotifyAlbumStatusChanged(AlbumStateType albumStatus);

        void CheckForNewCards();
    }
}
