/*
 * Request object that adds a bet amount, held as a long, to the base credentials.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class RaceCompetitionBetRequest : BasePlayerRequest
    {
        /// <summary>
        /// The bet amount comes before the credentials in this constructor's parameter list.
        /// </summary>
        public RaceCompetitionBetRequest(long betAmount, string secretKey, string sessionToken, string businessToken) :
            base(secretKey, sessionToken, businessToken)
        {
            BetAmount = betAmount;
        }

        public long BetAmount { get; private set; }
    }
}
