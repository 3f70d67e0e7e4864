using System;
using System.Collections.Generic;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// A pack the player won: the cards in it, with the amounts they reached, and the set and album
    /// prizes those cards completed. PackId names the kind of pack and its art bundle.
    /// </summary>
    [Serializable]
    public class PackDefinition
    {
        public string PackId;
        public int BundleVersion;
        public List<CardDefinition> Cards;
        public List<CompletionPrizeDefinition> SetsCompletionPrizes;
        public List<CompletionPrizeDefinition> AlbumsCompletionPrizes;

        public bool HasPrizes()
        {
            return SetsCompletionPrizes != null && SetsCompletionPrizes.Count > 0
                   || AlbumsCompletionPrizes != null && AlbumsCompletionPrizes.Count > 0;
        }
    }
}
