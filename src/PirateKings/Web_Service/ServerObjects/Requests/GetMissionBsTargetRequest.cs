/*
 * Request object that adds a mission id and an integer target index to the base credentials. Both
 * values are assigned only in the constructor.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class GetMissionBsTargetRequest : BasePlayerRequest
    {
        public GetMissionBsTargetRequest(string secretKey, string sessionToken, string businessToken, string missionId, int targetIndex) : 
            base(secretKey, sessionToken, businessToken)
        {
            MissionId = missionId;
            TargetIndex = targetIndex;
        }

        public string MissionId { get; private set; }
        public int TargetIndex { get; private set; }
    }
}
