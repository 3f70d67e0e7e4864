using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames;

namespace PirateKings
{
    /// <summary>
    /// A premium package as the server offers it: the internal ID names it in the game, the
    /// external ID is the store's product.
    /// </summary>
    public class PremiumItem
    {
        public string ID { get; set; }
        public string ExternalId { get; set; }
        public int ItemDiscountAmount { get; set; }
        public float OldItemPrice { get; set; }
        public MgapType MgapType { get; set; }
    }
}
