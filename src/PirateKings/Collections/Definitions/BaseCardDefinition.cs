using System;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// A card as the player's inventory holds it: how many copies, and whether it arrived since the
    /// album was last opened.
    /// </summary>
    [Serializable]
    public class BaseCardDefinition
    {
        public string CardId;
        public int Amount;
        public bool IsNew;
    }
}
