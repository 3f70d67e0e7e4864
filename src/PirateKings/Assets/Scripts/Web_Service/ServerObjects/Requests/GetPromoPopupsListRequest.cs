/*
 * Request object that adds five values to the base credentials: days since last login, game
 * version, platform, competition id and mission id. Each is set once in the constructor and has a
 * private setter.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetPromoPopupsListRequest : BasePlayerRequest
    {
        /// <summary>
        /// The credentials come last in this parameter list, unlike most request constructors here,
        /// so callers must keep this order. The platform argument is stored under the name
        /// ClientPlatform.
        /// </summary>
        public GetPromoPopupsListRequest(int daysSinceLastLogin, int gameVersion, string competitionId, string missionId, LoginRequest.PlatformType platform, string secretKey, string sessionToken, string businessToken) :
            base (secretKey, sessionToken, businessToken)
        {
            DaysSinceLastLogin = daysSinceLastLogin;
            GameVersion = gameVersion;
            ClientPlatform = platform;
            CompetitionId = competitionId;
            MissionId = missionId;
        }

        public int DaysSinceLastLogin { get; private set; }
        public int GameVersion { get; private set; }
        public LoginRequest.PlatformType ClientPlatform { get; private set; }
        public string CompetitionId { get; private set; }
        public string MissionId { get; private set; }
    }
}
