using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames
{
    /// <summary>
    /// Cash or spins given by an after-purchase mini-game.
    /// </summary>
    public class MgapValuableGift
    {
        public MgapValuableGift(MiniGameAfterPurchaseValuable valuable)
        {
            Type = valuable.Type;
            Amount = valuable.Amount;
        }

        public MgapValuableType Type { get; private set; }

        public long Amount { get; private set; }
    }
}
