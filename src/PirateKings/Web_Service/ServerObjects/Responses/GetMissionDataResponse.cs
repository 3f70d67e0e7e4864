/*
 * Holds the active mission's server data and rejects a response that lacks it.
 */
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The mission card of the active mission.
    /// </summary>
    public class GetMissionDataResponse : BaseServerResponse
    {
        public MissionServerData MissionData;

        public override bool IsDataValid()
        {
            // A null mission, a null target list or an empty one fails validation, as does a
            // failed base check.
            return base.IsDataValid() && MissionData != null && MissionData.Targets != null && MissionData.Targets.Count > 0;
        }
    }
}
