using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// A bomb strike target of a mission, with the player's bombs.
    /// </summary>
    public class GetMissionBsTargetResponse : BaseServerResponse
    {
        public List<BombBalanceServerData> BombsBalance;
        public MissionBsTargetServerData Data;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && BombsBalance != null && Data != null && Data.Items != null && Data.BombsDamagePoints != null
                   && Data.TargetProgression != null && Data.TargetDescription != null;
        }
    }
}
