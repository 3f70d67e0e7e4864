/*
 * Keeps the player's collections state and syncs it with the server through CkmClient. The lite
 * album list decides which albums are visible and which one is current. GetAlbumData loads a full
 * album into the inventory map, whose view models the getters return. Packs reported from outside
 * update card amounts and then wait to be opened. Remote calls return promises that reject on an
 * invalid response and resolve only after local state is updated. Card amounts live in
 * CardsInventory, keyed by card id, and CacheCardAmounts pushes them into the map, so it must
 * follow any inventory change. Signals report the album status, the album timer and the new-card
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.Data;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Signals;
using PirateKings.Collections.Types;
using PirateKings.Framework.Services.Timers;
using PirateKings.Game.Gameplay;
using RSG;

namespace PirateKings.Collections
{
    /// <summary>
    /// The player's collections: the albums the server lists, the view models of the albums loaded
    /// so far, the packs waiting to be opened and the current album's timer. The lite data also
    /// carries the tutorial's state and its popup art, kept in LoginResponseContainer.
    /// </summary>
    public class CollectionsService : ICollectionsService
    {
        /// <summary>
        /// These are filled by injection and used without null checks, so injection must happen
        /// before any method runs.
        /// </summary>
        [Inject]
        public CKMClient CkmClient { get; set; }
        [Inject]
        public ITimersService TimersService { get; set; }
        [Inject]
        public AlbumStatusUpdatedSignal AlbumStatusUpdatedSignal { get; set; }
        [Inject]
        public UpdateCollectionsTimerSignal UpdateCollectionsTimerSignal { get; set; }
        [Inject]
        public UpdateNavButtonNewIndicatorSignal UpdateNavButtonNewIndicatorSignal { get; set; }

        /// <summary>
        /// Holds the view models of every album added so far, with maps from ids to albums, sets
        /// and cards; the getters read these maps through Find.
        /// </summary>
        private readonly CardInventoryMapData _inventoryMap = new CardInventoryMapData();
        /// <summary>
        /// Packs are kept in arrival order until GetUnclaimedPacks hands them over.
        /// </summary>
        private readonly List<PackDefinition> _unclaimedPacks = new List<PackDefinition>();
        /// <summary>
        /// Each lite data response replaces this list whole; responses are never merged.
        /// </summary>
        private List<AlbumDefinitionLite> _albums = new List<AlbumDefinitionLite>();

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Collections count as hidden when no album is current or passed, which is also the case
        /// before the lite data arrives.
        /// </summary>
        public bool IsCollectionsHidden
        {
            get { return VisibleAlbumsCount == 0; }
        }

        /// <summary>
        /// Returns null when no album is current; if several are current, the first in the list
        /// wins.
        /// </summary>
        public string CurrentAlbumId
        {
            get
            {
                AlbumDefinitionLite current = _albums.Find(album => album.AlbumState == AlbumStateType.Current);
                return current == null ? null : current.AlbumId;
            }
        }

        /// <summary>
        /// GetAlbumData replaces the whole dictionary, while packs overwrite single entries.
        /// </summary>
        public Dictionary<string, BaseCardDefinition> CardsInventory { get; private set; } = new Dictionary<string, BaseCardDefinition>();

        public TriggerTextData LastTriggerTextData { get; private set; }

        public ITimerObject ActiveAlbumTimer { get; private set; }

        #region ActiveAlbumTimer

        public void StartActiveAlbumTimer()
        {
            // The old timer is unhooked and disposed first, so a restart never leaves two timers
            // calling OnActiveAlbumEnded.
            if (ActiveAlbumTimer != null)
            {
                ActiveAlbumTimer.Ended -= OnActiveAlbumEnded;
                ActiveAlbumTimer.Dispose();
                ActiveAlbumTimer = null;
            }

            AlbumDefinitionLite current = GetLiteAlbum(CurrentAlbumId);
            // With no current album, or with zero or negative time left, no timer runs or is
            // dispatched and ActiveAlbumTimer stays null.
            if (current == null || current.RemainingTimeInSec <= 0)
            {
                return;
            }

            // The time is positive here, so the cast keeps its value; 90 seconds from the last
            // lite data runs a 90-second timer counted from this call.
            ActiveAlbumTimer = TimersService.RunTimerFor((ulong)current.RemainingTimeInSec);
            ActiveAlbumTimer.Ended += OnActiveAlbumEnded;
            UpdateCollectionsTimerSignal.Dispatch(ActiveAlbumTimer);
        }

        private void OnActiveAlbumEnded()
        {
            // Only the status changes. The lite list keeps the album's old state until it is
            // fetched again, so CurrentAlbumId still names this album.
            NotifyAlbumStatusChanged(AlbumStateType.Passed);
        }

        #endregion

        #region local methods

        public void CacheCardAmounts()
        {
            // Each amount is passed to the map, and each IsNew flag is copied onto the card's view
            // model. Cards of albums that are not loaded get only the map update. The whole
            // inventory is walked each time, so repeated calls give the same result.
            foreach (BaseCardDefinition card in CardsInventory.Values)
            {
                _inventoryMap.UpdateCardAmount(card.CardId, card.Amount);
                CardViewModel cardViewModel = GetCardById(card.CardId);
                if (cardViewModel != null)
                {
                    cardViewModel.IsNew = card.IsNew;
                }
            }
        }

        /// <summary>
        /// The packs' cards already carry the amounts the server gave them, so the inventory and the
        /// loaded view models change now; the packs wait for GetUnclaimedPacks.
        /// </summary>
        public void AddUnclaimedPacks(List<PackDefinition> packs, TriggerTextData textData)
        {
            // Packs are appended, so a second batch that arrives before GetUnclaimedPacks adds to
            // the first; the trigger text is replaced by the latest batch's.
            _unclaimedPacks.AddRange(packs);
            LastTriggerTextData = textData;
            foreach (PackDefinition pack in packs)
            {
                foreach (CardDefinition card in pack.Cards)
                {
                    // A card found in several packs keeps the definition and amount of the last
                    // pack that holds it.
                    CardsInventory[card.CardId] = card;
                }
                foreach (CompletionPrizeDefinition prize in pack.SetsCompletionPrizes)
                {
                    _inventoryMap.UpdateCardSetPrizeState(prize.Id, prize.State);
                }
                foreach (CompletionPrizeDefinition prize in pack.AlbumsCompletionPrizes)
                {
                    _inventoryMap.UpdateAlbumPrizeState(prize.Id, prize.State);
                }
            }
            // Runs only after every pack's cards are in the inventory, so the cached amounts and
            // the new-card count cover the whole batch.
            CacheCardAmounts();
            CheckForNewCards();
        }

        public void GetInitialAlbumsLiteData()
        {
            // A failure is only logged; the rejection ends here and IsInitialized keeps its
            // previous value.
            GetAlbumsLiteData().Catch(exception =>
                Debugger.Log("Collections lite data failed: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Collections));
        }

        /// <summary>
        /// The current album and the past ones; upcoming albums are not shown yet.
        /// </summary>
        public List<string> VisibleAlbums
        {
            get
            {
                // Keeps the server's order and leaves out upcoming albums and any other state.
                // States [Passed A, Current B, Upcoming C] give [A, B].
                return _albums.Where(album => album.AlbumState == AlbumStateType.Current || album.AlbumState == AlbumStateType.Passed)
                    .Select(album => album.AlbumId).ToList();
            }
        }

        public int VisibleAlbumsCount
        {
            // The list is rebuilt on every read.
            get { return VisibleAlbums.Count; }
        }

        public string CurrentlyViewedAlbumId { get; set; }

        public AlbumStateType AlbumStatus { get; set; }

        public void AddAlbum(AlbumDefinition albumDefinition)
        {
            // GetAlbumData calls this for each fetched album, and the map builds the view models
            // that the getters return.
            _inventoryMap.AddAlbum(albumDefinition);
        }

        public AlbumViewModel GetAlbumOfCardSet(string cardSetId)
        {
            return Find(_inventoryMap.CardSetToAlbumMap, cardSetId);
        }

        public AlbumViewModel GetAlbumOfACard(string cardId)
        {
            return Find(_inventoryMap.CardsToAlbumMap, cardId);
        }

        public AlbumViewModel GetAlbumById(string albumId)
        {
            return Find(_inventoryMap.AlbumMap, albumId);
        }

        public CardSetViewModel GetSetOfACard(string cardId)
        {
            return Find(_inventoryMap.CardToCardSetMap, cardId);
        }

        public CardSetViewModel GetCardSetById(string cardSetId)
        {
            return Find(_inventoryMap.CardSetMap, cardSetId);
        }

        public List<CardViewModel> GetCardsOfAlbum(string albumId)
        {
            return Find(_inventoryMap.AlbumToCardsMap, albumId);
        }

        public List<CardViewModel> GetCardsByIds(List<string> cardIds)
        {
            // Unknown ids are dropped, so the result can be shorter than the input; the rest keep
            // the order of cardIds.
            return cardIds.Select(GetCardById).Where(card => card != null).ToList();
        }

        public CardViewModel GetCardById(string cardId)
        {
            return Find(_inventoryMap.CardsMap, cardId);
        }

        /// <summary>
        /// An album's own bundle is named after the album; null for an album the lite data lacks.
        /// </summary>
        public AssetBundleData GetAlbumAssetBundleById(string albumId)
        {
            AlbumDefinitionLite album = GetLiteAlbum(albumId);
            return album == null ? null : new AssetBundleData(album.AlbumId, album.BundleVersion);
        }

        public AssetBundleData GetAlbumGeneralAssetBundleById(string albumId)
        {
            AlbumDefinitionLite album = GetLiteAlbum(albumId);
            // The general bundle uses its own id and version from the lite data, unlike the album
            // bundle, which is named after the album.
            return album == null ? null : new AssetBundleData(album.GeneralBundleId, album.GeneralBundleVersion);
        }

        /// <summary>
        /// Sets and albums whose prize the server issued and that still wait for the player.
        /// </summary>
        public PendingRewards GetPendingRewards()
        {
            // PacksToOpen is a copy, so reading pending rewards leaves the packs waiting.
            return new PendingRewards
            {
                PacksToOpen = new List<PackDefinition>(_unclaimedPacks),
                SetsCompletedToClaim = _inventoryMap.CardSetMap.Values.Where(set => set.PrizeState == PrizeStateType.GiftIssued).ToList(),
                AlbumsCompletedToClaim = _inventoryMap.AlbumMap.Values.Where(album => album.PrizeState == PrizeStateType.GiftIssued).ToList()
            };
        }

        /// <summary>
        /// Hands the waiting packs over to be opened; they are no longer waiting afterwards.
        /// </summary>
        public List<PackDefinition> GetUnclaimedPacks()
        {
            // Copying before clearing gives the caller a list that later AddUnclaimedPacks calls
            // do not touch.
            List<PackDefinition> packs = new List<PackDefinition>(_unclaimedPacks);
            _unclaimedPacks.Clear();
            return packs;
        }

        #endregion

        #region remote methods

        public IPromise GetAlbumsLiteData()
        {
            Promise promise = new Promise();
            CkmClient.GetAlbumsLiteData(response =>
            {
                // An invalid response rejects the promise and leaves all local state unchanged.
                if (!response.IsValid)
                {
                    promise.Reject(ResponseException("GetAlbumsLiteData", response));
                    return;
                }

                _albums = response.AlbumsLiteData.Albums;
                // The current album is looked up in the new list, so the stored time, the timer
                // and the status all follow this response.
                AlbumDefinitionLite current = GetLiteAlbum(CurrentAlbumId);
                LoginResponseContainer.IsCollectionsTutorialCompleted = response.IsTutorialCompleted;
                LoginResponseContainer.CollectionsTutorialPopupBgUrl = response.TutorialPopupBgUrl;
                LoginResponseContainer.CollectionsTutorialPopupBtnUrl = response.TutorialPopupBtnUrl;
                // The time is 0 when there is no current album.
                LoginResponseContainer.CollectionsCurrentAlbumRemainingTimeInSec = current == null ? 0 : current.RemainingTimeInSec;
                // IsInitialized is set before the timer and status signals, so their listeners see
                // an initialized service.
                IsInitialized = true;
                StartActiveAlbumTimer();
                // None is dispatched when no album is current.
                NotifyAlbumStatusChanged(current == null ? AlbumStateType.None : current.AlbumState);
                promise.Resolve();
            });
            return promise;
        }

        /// <summary>
        /// Gets the current album with the player's cards of it and makes it the viewed album, then
        /// loads the album scene, which shows the viewed album.
        /// </summary>
        public IPromise GetAlbumData()
        {
            Promise promise = new Promise();
            // CurrentAlbumId is read when the call is made, and null is passed if no album is
            // current.
            CkmClient.GetAlbumData(CurrentAlbumId, response =>
            {
                if (!response.IsValid)
                {
                    promise.Reject(ResponseException("GetAlbumData", response));
                    return;
                }

                AlbumDefinition album = response.Album;
                AddAlbum(album);
                // The prize states come from this response after AddAlbum, so the map holds them
                // for the album and for each of its sets.
                foreach (CardSetDefinition cardSet in album.CardSets)
                {
                    _inventoryMap.UpdateCardSetPrizeState(cardSet.CardSetId, cardSet.CardSetCompletionPrize.State);
                }
                _inventoryMap.UpdateAlbumPrizeState(album.AlbumId, album.AlbumCompletionPrize.State);
                // The whole dictionary is replaced, dropping cards the response lacks, before the
                // amounts are cached.
                CardsInventory = response.CardsInventory;
                CacheCardAmounts();
                CheckForNewCards();
                // The viewed album is set before the promise resolves, so the scene loaded next
                // finds it.
                CurrentlyViewedAlbumId = album.AlbumId;
                promise.Resolve();
            });
            // The scene loads only after a valid response; a rejection skips the load and passes
            // on to the caller.
            return promise.Then(() => PirateKingsSceneManager.LoadScene((int)PirateKingsSceneManager.Scene.CollectionsView));
        }

        public IPromise EndCollectionsTutorial()
        {
            Promise promise = new Promise();
            CkmClient.EndCollectionsTutorial(response =>
            {
                if (!response.IsValid)
                {
                    promise.Reject(ResponseException("EndCollectionsTutorial", response));
                    return;
                }

                // Only the local flag changes; the next GetAlbumsLiteData overwrites it with the
                // server's value.
                LoginResponseContainer.IsCollectionsTutorialCompleted = true;
                promise.Resolve();
            });
            return promise;
        }

        #endregion

        public void NotifyAlbumStatusChanged(AlbumStateType albumStatus)
        {
            // The status is stored and dispatched even when it is unchanged.
            AlbumStatus = albumStatus;
            AlbumStatusUpdatedSignal.Dispatch(albumStatus);
        }

        /// <summary>
        /// Tells the nav button how many owned cards are new.
        /// </summary>
        public void CheckForNewCards()
        {
            // Only cards that are both new and owned count. An inventory of [new with amount 1,
            // new with amount 0, not new with amount 2] gives 1.
            int newCards = CardsInventory.Values.Count(card => card.IsNew && card.Amount > 0);
            UpdateNavButtonNewIndicatorSignal.Dispatch(newCards);
        }

        private AlbumDefinitionLite GetLiteAlbum(string albumId)
        {
            return _albums.Find(album => album.AlbumId == albumId);
        }

        private static T Find<T>(Dictionary<string, T> map, string id) where T : class
        {
            T value;
            // A null id or a missing key gives null instead of throwing.
            return id != null && map.TryGetValue(id, out value) ? value : null;
        }

        private static Exception ResponseException(string requestName, BaseServerResponse response)
        {
            // A connection failure reads "no connection" and any other failure reads its code, for
            // example "GetAlbumData failed: error 12".
            string reason = response.IsConnectionFailure ? "no connection" : "error " + response.ErrorCode;
            return new Exception(requestName + " failed: " + reason);
        }
    }
}
