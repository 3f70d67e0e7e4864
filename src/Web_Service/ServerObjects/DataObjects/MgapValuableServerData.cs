using PirateKings.Framework.DataTypes.MiniGames;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// An amount of cash or spins, as the server sends it.
    /// </summary>
    public class MgapValuableServerData
    {
        public MgapValuableType Type;
        public long Amount;
    }
}
