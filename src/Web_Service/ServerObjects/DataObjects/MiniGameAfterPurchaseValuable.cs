using PirateKings.Framework.DataTypes.MiniGames;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// Cash or spins in an after-purchase mini-game reward, as the server sends it.
    /// </summary>
    public class MiniGameAfterPurchaseValuable
    {
        public MgapValuableType Type;
        public long Amount;
    }
}
