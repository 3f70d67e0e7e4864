/*
 * Copies a card definition's ids, rarity, type, bundle version, amount and new flag into a view
 * model. Only the amount and the new flag can change afterwards.
 */
using PirateKings.Collections.Definitions;

namespace PirateKings.Collections
{
    /// <summary>
    /// One card of an album as the album shows it; the amount changes as packs and album data
    /// arrive.
    /// </summary>
    public class CardViewModel
    {
        public CardViewModel(CardDefinition cardDefinition)
        {
            CardId = cardDefinition.CardId;
            AlbumId = cardDefinition.AlbumId;
            CardSetId = cardDefinition.CardSetId;
            Rarity = cardDefinition.Rarity;
            CardType = cardDefinition.CardType;
            CardAssetBundleVersion = cardDefinition.BundleVersion;
            Amount = cardDefinition.Amount;
            IsNew = cardDefinition.IsNew;
        }

        public string CardId { get; private set; }
        public string AlbumId { get; private set; }
        public string CardSetId { get; private set; }
        public int Rarity { get; private set; }
        public CardType CardType { get; private set; }
        public int CardAssetBundleVersion { get; private set; }
        public int Amount { get; private set; }
        /// <summary>
        /// Unlike the other properties, IsNew has a public setter; CollectionsService copies the
        /// inventory's flag onto it.
        /// </summary>
        public bool IsNew { get; set; }

        public bool HasCard
        {
            get { return Amount > 0; }
        }

        /// <summary>
        /// Amount 0 means missing, 1 means owned, and 2 or more means owned with duplicates, so
        /// HasCard turns true at 1 and HasDuplicates at 2.
        /// </summary>
        public bool HasDuplicates
        {
            get { return Amount > 1; }
        }

        /// <summary>
        /// No range is enforced; any value is stored as it is.
        /// </summary>
        public void SetAmount(int amount)
        {
            Amount = amount;
        }
    }
}
