/*
 * Builds the lookup tables for card collections from album definitions. AddAlbum walks each
 * album's card sets and their cards, creating one view model per card, set and album, and links
 * them through id-keyed dictionaries so callers can go from a card to its set or album, or from an
 * album to its cards. Every map keeps the first entry for an id and ignores later duplicates. The
 * Update methods then change state on view models already in the maps and ignore unknown ids.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Models;
using PirateKings.Collections.Types;


namespace PirateKings.Collections.Data
{
    public class CardInventoryMapData
    {
        /// <summary>
        /// Each map is keyed by the id of the item on the left of its name; a card that appears in
        /// several sets or albums maps to the first one added.
        /// </summary>
        public readonly Dictionary<string, AlbumViewModel> AlbumMap = new Dictionary<string, AlbumViewModel>();
        public readonly Dictionary<string, AlbumViewModel> CardsToAlbumMap = new Dictionary<string, AlbumViewModel>();
        public readonly Dictionary<string, AlbumViewModel> CardSetToAlbumMap = new Dictionary<string, AlbumViewModel>();
        public readonly Dictionary<string, CardSetViewModel> CardSetMap = new Dictionary<string, CardSetViewModel>();
        public readonly Dictionary<string, CardSetViewModel> CardToCardSetMap = new Dictionary<string, CardSetViewModel>();
        public readonly Dictionary<string, CardViewModel> CardsMap = new Dictionary<string, CardViewModel>();
        /// <summary>
        /// The list for an album holds one entry per card slot, so a card placed in two sets of the
        /// same album appears twice.
        /// </summary>
        public readonly Dictionary<string, List<CardViewModel>> AlbumToCardsMap = new Dictionary<string, List<CardViewModel>>();

        /// <summary>
        /// Albums whose id is already mapped are skipped, so calling this again with the same
        /// definition changes nothing.
        /// </summary>
        public void AddAlbum(AlbumDefinition albumDefinition)
        {
            if(!AlbumMap.ContainsKey(albumDefinition.AlbumId))
                PopulateAlbumMaps(albumDefinition);
        }

        /// <summary>
        /// Registers a card on its own; it is not linked to any set or album by this call, and a
        /// repeated id only logs.
        /// </summary>
        public void AddCardToCardsMap(CardDefinition cardDefinition)
        {
            var cardId = cardDefinition.CardId;

            if (!CardsMap.ContainsKey(cardId))
            {
                var newCardVM = new CardViewModel(cardDefinition);
                CardsMap.Add(cardId, newCardVM);
            }
            else
            {
                Debugger.Log($"already has card: {cardId}", Debugger.LogLevelType.Log, LogEntryCategory.None);
            }
        }

        /// <summary>
        /// Because cards are shared between sets and albums, one amount update reaches every set
        /// and album that holds this card.
        /// </summary>
        public void UpdateCardAmount(string cardId, int amount)
        {
            if (!CardsMap.ContainsKey(cardId))
                return;

            CardsMap[cardId].SetAmount(amount);
        }

        /// <summary>
        /// Unknown set ids are ignored without logging.
        /// </summary>
        public void UpdateCardSetPrizeState(string cardSetId, PrizeStateType newState)
        {
            if(!CardSetMap.ContainsKey(cardSetId))
                return;

            CardSetMap[cardSetId].UpdatePrizeState(newState);
        }

        public void UpdateAlbumPrizeState(string albumId, PrizeStateType newState)
        {
            if(!AlbumMap.ContainsKey(albumId))
                return;

            AlbumMap[albumId].UpdatePrizeState(newState);
        }

        /// <summary>
        /// If CardSets is null the method returns before adding anything, so the album id stays
        /// unmapped and a later AddAlbum will try again.
        /// </summary>
        private void PopulateAlbumMaps(AlbumDefinition albumDefinition)
        {
            var cardSetsInAlbum = new List<CardSetViewModel>();
            var cardsInAlbum = new List<CardViewModel>();
            if (albumDefinition.CardSets == null)
            {
                Debugger.Log("album.CardSets is null", Debugger.LogLevelType.Error, LogEntryCategory.Collections);
                return;
            }

            for (var i = 0; i < albumDefinition.CardSets.Count; i++)
            {
                var cardSet = albumDefinition.CardSets[i];
                // A null result means the set had no card list; the whole set is then left out of
                // the album and of CardSetMap.
                var cardsInSet = PopulateCardsMap(cardSet);

                if (cardsInSet == null)
                    continue;
                cardsInAlbum.AddRange(cardsInSet);

                // The index is the set's position in the definition, not in cardSetsInAlbum: with
                // sets A, B (null cards) and C, set C gets index 2 although it is the second set
                // kept.
                var cardSetViewModel = PopulateCardSetMap(cardSet, cardsInSet, i);
                cardSetsInAlbum.Add(cardSetViewModel);

                // Runs after PopulateCardSetMap because the update looks the set up in CardSetMap;
                // if that id was already mapped, the earlier view model receives this state.
                UpdateCardSetPrizeState(cardSet.CardSetId, cardSet.CardSetCompletionPrize.State);
            }

            var newAlbumVM = new AlbumViewModel(albumDefinition, cardSetsInAlbum);

            if (!AlbumMap.ContainsKey(albumDefinition.AlbumId))
                AlbumMap.Add(albumDefinition.AlbumId, newAlbumVM);

            if (!AlbumToCardsMap.ContainsKey(albumDefinition.AlbumId))
                AlbumToCardsMap.Add(albumDefinition.AlbumId, cardsInAlbum);


            // Runs last because the card, set and album links are read from the finished album
            // view model.
            PopulateCardSetToAlbumMap(newAlbumVM);
        }

        private CardSetViewModel PopulateCardSetMap(CardSetDefinition cardSet, List<CardViewModel> cardsInSet, int index)
        {
            var newCardSetVM = new CardSetViewModel(cardSet, cardsInSet, index);

            if (!CardSetMap.ContainsKey(cardSet.CardSetId))
                CardSetMap.Add(cardSet.CardSetId, newCardSetVM);

            return newCardSetVM;
        }

        /// <summary>
        /// Cards already in CardsMap are reused rather than recreated, so all sets holding a card
        /// share one view model and its amount.
        /// </summary>
        private List<CardViewModel> PopulateCardsMap(CardSetDefinition cardSet)
        {
            var cardsInSet = new List<CardViewModel>();

            if (cardSet.Cards == null)
            {
                Debugger.Log("cardSet.Cards is null", Debugger.LogLevelType.Error, LogEntryCategory.Collections);
                return null;
            }

            for (var j = 0; j < cardSet.Cards.Count; j++)
            {
                var card = cardSet.Cards[j];

                CardViewModel cardVM;
                if (!CardsMap.ContainsKey(card.CardId))
                {
                    cardVM = new CardViewModel(card);
                    CardsMap.Add(card.CardId, cardVM);
                }
                else
                {
                    cardVM = CardsMap[card.CardId];
                }

                cardsInSet.Add(cardVM);
            }

            return cardsInSet;
        }

        private void PopulateCardSetToAlbumMap(AlbumViewModel album)
        {
            if (album.CardSets == null)
            {
                Debugger.Log("album.CardSets is null", Debugger.LogLevelType.Error, LogEntryCategory.Collections);
                return;
            }

            foreach (var cardSet in album.CardSets)
            {
                PopulateCardToMaps(cardSet, album);

                if (!CardSetToAlbumMap.ContainsKey(cardSet.CardSetId))
                    CardSetToAlbumMap.Add(cardSet.CardSetId, album);
            }
        }

        /// <summary>
        /// For a card listed in several sets, the first set and album processed win; later ones are
        /// not recorded.
        /// </summary>
        private void PopulateCardToMaps(CardSetViewModel cardSetViewModel, AlbumViewModel album)
        {
            foreach (var card in cardSetViewModel.Cards)
            {
                var cardId = card.CardId;

                if (!CardsToAlbumMap.ContainsKey(cardId))
                    CardsToAlbumMap.Add(cardId, album);

                if (!CardToCardSetMap.ContainsKey(cardId))
                    CardToCardSetMap.Add(cardId, cardSetViewModel);
            }
        }
    }
}
