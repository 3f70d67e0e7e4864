using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The item's health and time after a hit, the bombs left and the prizes of a destroyed item.
    /// </summary>
    public class BombStrikeHitItemResponse : BaseServerResponse
    {
        public int LastUpdatedHealthPoints;
        public int RemainingTimeInSeconds;
        public List<BombBalanceServerData> BombBalance;
        public List<BombStrikePrizeServerData> Prizes;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && BombBalance != null;
        }
    }
}
