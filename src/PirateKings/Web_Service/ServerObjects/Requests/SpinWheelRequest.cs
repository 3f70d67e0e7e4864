using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Spins the main wheel at a bet multiplier; the server takes the tier's cost in spins.
    /// </summary>
    public class SpinWheelRequest : BasePlayerRequest
    {
        public SpinWheelRequest(string secretKey, string sessionToken, string businessToken, int betMultiplier) :
            base(secretKey, sessionToken, businessToken)
        {
            BetMultiplier = betMultiplier;
        }

        public int BetMultiplier { get; private set; }
    }
}
