using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's bomb strike map, bombs, the damage of each bomb type and the prizes won but
    /// not yet claimed.
    /// </summary>
    public class GetBombStrikeDataResponse : BaseServerResponse
    {
        public List<BombStrikeItemServerData> Items;
        public List<BombBalanceServerData> BombBalance;
        public Dictionary<BombType, int> BombsDamagePoints;
        public List<BombStrikePrizeServerData> Prizes;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && Items != null && BombBalance != null && BombsDamagePoints != null;
        }
    }
}
