/*
 * Request object that pairs the base credentials with one competition id. The id is set only in
 * the constructor, because its setter is private.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetCompetitionDataRequest : BasePlayerRequest
    {
        public GetCompetitionDataRequest(string secretKey, string sessionToken, string businessToken, string competitionId) :
            base(secretKey, sessionToken, businessToken)
        {
            CompetitionId = competitionId;
        }

        public string CompetitionId { get; private set; }
    }
}
