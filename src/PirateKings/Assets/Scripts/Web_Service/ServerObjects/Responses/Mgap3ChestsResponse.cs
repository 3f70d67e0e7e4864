using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The three chests after a purchase, claimed in the same call.
    /// </summary>
    public class Mgap3ChestsResponse : BaseServerResponse
    {
        public MgapStatus MgapStatus;
        public Mgap3ChestsRewardServerData ChestsRewards;
    }
}
