/*
 * Holds one card set's ids, its card view models, its position and a prize state that can be
 * changed after creation. The card list is stored as given rather than copied, so amount changes
 * on its cards show up in CollectedCardsCount.
 */
using System.Collections.Generic;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Types;

namespace PirateKings.Collections
{
    /// <summary>
    /// One set of an album with its cards; Index is the set's place in the album's set list.
    /// </summary>
    public class CardSetViewModel
    {
        public CardSetViewModel(CardSetDefinition cardSetDefinition, List<CardViewModel> cards, int index)
        {
            CardSetId = cardSetDefinition.CardSetId;
            AlbumId = cardSetDefinition.AlbumId;
            Cards = cards;
            Index = index;
        }

        public string CardSetId { get; private set; }
        public string AlbumId { get; private set; }
        public List<CardViewModel> Cards { get; private set; }
        public int Index { get; private set; }
        public PrizeStateType PrizeState { get; private set; }

        /// <summary>
        /// The cards are scanned on every read. A set of five cards where three have an amount
        /// above zero gives 3, and a card with duplicates still counts once.
        /// </summary>
        public int CollectedCardsCount
        {
            get { return Cards.FindAll(card => card.HasCard).Count; }
        }

        /// <summary>
        /// PrizeState holds the type's default value until this is called.
        /// </summary>
        public void UpdatePrizeState(PrizeStateType prizeState)
        {
            PrizeState = prizeState;
        }
    }
}
