using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The prizes the claim took off the player's unclaimed list.
    /// </summary>
    public class ClaimBombStrikePrizesResponse : BaseServerResponse
    {
        public List<BombStrikePrizeServerData> Prizes;
    }
}
