/*
 * Request object that adds no data of its own. Its constructor hands the secret key, session token
 * and business token straight to BasePlayerRequest.
 */
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class PowerupsDataRequest : BasePlayerRequest
    {
        public PowerupsDataRequest(string secretKey, string sessionToken, string businessToken) :
            base(secretKey, sessionToken, businessToken)
        {
        }
    }
}
