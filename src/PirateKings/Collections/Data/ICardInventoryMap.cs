/*
 * Declares an index over albums, card sets and cards. AddAlbum and AddCard add definitions, and
 * card amounts and set or album prize states are updated by id. Lookups return view models by id,
 * or by containment, such as the album holding a given set or card.
 */
namespace PirateKings.Collections.Data
{
    using System.Collections.Generic;
    using PirateKings.Collections.Models;
    using PirateKings.Collections.Types;
    using PirateKings.Collections.Definitions;

    public interface ICardInventoryMap
    {
        void AddAlbum(AlbumDefinition albumDefinition);

        void AddCard(CardDefinition cardDefinition);

        void UpdateCardAmount(string cardId, int amount);

        void UpdateCardSetPrizeState(string cardSetId, PrizeStateType newState);

        void UpdateAlbumPrizeState(string cardSetId, PrizeStateType newState);

        AlbumViewModel GetAlbumOfASet(string cardSetId);

        AlbumViewModel GetAlbumOfACard(string cardId);

        AlbumViewModel GetAlbumById(string albumId);

        CardSetViewModel GetSetOfACard(string cardId);

        CardSetViewModel GetCardSetById(string cardSetId);

        List<CardViewModel> GetCardsOfAlbum(string albumId);

        List<CardViewModel> GetCardsByIds(List<string> cardIds);

        CardViewModel GetCardById(string cardId);
    }
}
