using Newtonsoft.Json;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The server's count of one bomb type.
    /// </summary>
    public class BombBalanceServerData
    {
        [JsonProperty("BombType")]
        public BombType Type;
        public int Amount;
    }
}
