/*
 * Request object with no extra data; its constructor passes the three credential strings to
 * BasePlayerRequest.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class GetTournamentsRequest : BasePlayerRequest
    {
        public GetTournamentsRequest(string secretKey, string sessionToken, string businessToken) :
            base(secretKey, sessionToken, businessToken)
        { }
    }
}
