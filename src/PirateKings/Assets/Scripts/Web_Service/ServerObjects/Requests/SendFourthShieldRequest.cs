/*
 * Request object that adds a player id and an FBID to the base credentials. The friendSecretKey
 * argument is stored as PlayerId.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class SendFourthShieldRequest : BasePlayerRequest
    {
        public SendFourthShieldRequest(string friendSecretKey, string secretKey, string sessionToken, string businessToken)
            : base(secretKey, sessionToken, businessToken)
        {
            PlayerId = friendSecretKey;
            // FBID is not a constructor parameter, so it is always string.Empty.
            FBID = string.Empty;
        }

        public string FBID { get; private set; }
        public string PlayerId { get; private set; }
    }
}
