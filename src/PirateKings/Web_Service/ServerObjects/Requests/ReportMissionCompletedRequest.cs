/*
 * Request object that adds a mission id to the base credentials. The id has a private setter and
 * only the constructor assigns it.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class ReportMissionCompletedRequest : BasePlayerRequest
    {
        public ReportMissionCompletedRequest(string secretKey, string sessionToken, string businessToken, string missionId) : 
            base(secretKey, sessionToken, businessToken)
        {
            MissionId = missionId;
        }

        public string MissionId { get; private set; }
    }
}
