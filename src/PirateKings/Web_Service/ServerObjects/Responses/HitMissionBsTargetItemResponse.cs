using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The hit item's health, the bombs left, the prizes of a destroyed item and the target's
    /// progress. On a desync the server sends its own state without applying the hit.
    /// </summary>
    public class HitMissionBsTargetItemResponse : BaseServerResponse
    {
        public List<BombBalanceServerData> BombBalance;
        public int LastUpdatedHealthPoints;
        public List<BombStrikePrizeServerData> Prizes;
        public MissionTargetProgressionServerData TargetProgression;
        public bool IsTargetCompleted;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && BombBalance != null && TargetProgression != null;
        }
    }
}
