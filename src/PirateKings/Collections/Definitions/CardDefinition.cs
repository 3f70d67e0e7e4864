using System;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// A card of an album with the set it belongs to, its rarity and the version of its own art
    /// bundle.
    /// </summary>
    [Serializable]
    public class CardDefinition : BaseCardDefinition
    {
        public string AlbumId;
        public string CardSetId;
        public int Rarity;
        public CardType CardType;
        public int BundleVersion;
    }
}
