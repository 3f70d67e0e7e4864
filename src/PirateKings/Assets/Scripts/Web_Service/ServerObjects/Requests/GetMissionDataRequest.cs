/*
 * Request object that adds a mission id to the base credentials. The id can be set only inside
 * this class, and only the constructor sets it.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetMissionDataRequest : BasePlayerRequest
    {
        public GetMissionDataRequest(string secretKey, string sessionToken, string businessToken, string missionId) :
            base(secretKey, sessionToken, businessToken)
        {
            MissionId = missionId;
        }

        public string MissionId { get; private set; }
    }
}
