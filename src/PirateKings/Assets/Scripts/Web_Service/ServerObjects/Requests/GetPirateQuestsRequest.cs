/*
 * Request object with no extra fields; the constructor forwards the three credential strings to
 * BasePlayerRequest.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetPirateQuestsRequest : BasePlayerRequest
    {
        public GetPirateQuestsRequest(string secretKey, string sessionToken, string businessToken) :
            base(secretKey, sessionToken, businessToken)
        { }
    }
}
