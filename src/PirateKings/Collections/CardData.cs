using PirateKings.Collections.Definitions;
using UnityEngine;

namespace PirateKings.Collections
{
    /// <summary>
    /// What a card's page or a pack shows of one card. The textures are filled in as their bundles
    /// load; CardTexture stays null for a card the player does not own.
    /// </summary>
    public class CardData
    {
        public CardData(bool isNew, bool hasDuplicates, int amount, int rarity, CardType cardType)
        {
            IsNew = isNew;
            HasDuplicates = hasDuplicates;
            Amount = amount;
            Rarity = rarity;
            CardType = cardType;
        }

        public bool IsNew { get; private set; }
        public bool HasDuplicates { get; private set; }
        public int Amount { get; private set; }
        public int Rarity { get; private set; }
        public CardType CardType { get; private set; }

        public Texture IconTexture { get; set; }
        public Texture CardBackTexture { get; set; }
        public Texture CardTexture { get; set; }
    }
}
