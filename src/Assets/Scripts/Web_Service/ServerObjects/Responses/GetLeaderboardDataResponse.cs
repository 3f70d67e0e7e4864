/*
 * A leaderboard reply counts as valid data only when the base validity check passes and the
 * leaderboard object actually arrived.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Responses
{
    public class GetLeaderboardDataResponse : BaseServerResponse
    {
        public LeaderboardData LeaderboardData;

        public override bool IsDataValid()
        {
            return IsValid && LeaderboardData != null;
        }
    }
}
