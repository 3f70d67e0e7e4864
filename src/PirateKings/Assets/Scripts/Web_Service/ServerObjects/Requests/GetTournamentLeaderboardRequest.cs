/*
 * Request object that adds a tournament id to the base credentials. The id has a private setter
 * and is assigned only by the constructor.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetTournamentLeaderboardRequest : BasePlayerRequest
    {
        public GetTournamentLeaderboardRequest(string secretKey, string sessionToken, string businessToken, string tournamentId) :
            base(secretKey, sessionToken, businessToken)
        {
            TournamentId = tournamentId;
        }

        public string TournamentId { get; private set; }
    }
}
