/*
 * Request object with no fields of its own; the constructor only forwards the credentials to
 * BasePlayerRequest.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class GrantCollectionsTutorialCardsRequest : BasePlayerRequest
    {
        public GrantCollectionsTutorialCardsRequest(string secretKey, string sessionToken, string businessToken)
            : base(secretKey, sessionToken, businessToken)
        { }
    }
}
