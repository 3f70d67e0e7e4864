using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Claims what the player won in a finished competition, given by its id.
    /// </summary>
    public class ClaimCompetitionPrizesRequest : BasePlayerRequest
    {
        public ClaimCompetitionPrizesRequest(string secretKey, string sessionToken, string businessToken, string competitionId) :
            base(secretKey, sessionToken, businessToken)
        {
            CompetitionId = competitionId;
        }

        public string CompetitionId { get; private set; }
    }
}
