/*
 * Request object with no members of its own beyond the constructor, which forwards the three
 * credential strings to BasePlayerRequest.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class MgapGetPinataRequest : BasePlayerRequest
    {
        public MgapGetPinataRequest(string secretKey, string sessionToken, string businessToken) :
            base(secretKey, sessionToken, businessToken)
        { }
    }
}
