/*
 * Request object for a mission target that adds two id properties to the base credentials. Both
 * properties are set only in the constructor.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetMissionTargetBaseRequest : BasePlayerRequest
    {
        public GetMissionTargetBaseRequest(string secretKey, string sessionToken, string businessToken, string missionId) : 
            base(secretKey, sessionToken, businessToken)
        {
            // TargetId and MissionId both receive the same missionId argument, so they always hold
            // equal values.
            TargetId = missionId;
            MissionId = missionId;
        }

        public string TargetId { get; private set; }
        public string MissionId { get; private set; }
    }
}
