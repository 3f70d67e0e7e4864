/*
 * Builds a request from the player credentials passed to the base request plus the cash amount to
 * claim.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Claims the cash won in a pick-until-fail game.
    /// </summary>
    public class ClaimMiniGamePickUntilFailRequest : BasePlayerRequest
    {
        public ClaimMiniGamePickUntilFailRequest(string secretKey, string sessionToken, string businessToken, long cash) :
            base(secretKey, sessionToken, businessToken)
        {
            Cash = cash;
        }

        /// <summary>
        /// The cash amount is set once in the constructor and not changed afterwards.
        /// </summary>
        public long Cash { get; private set; }
    }
}
