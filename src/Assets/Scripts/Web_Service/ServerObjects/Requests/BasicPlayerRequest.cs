/*
 * Player request with no fields of its own; it passes the secret key, session token and business
 * token to BasePlayerRequest.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
	class BasicPlayerRequest : BasePlayerRequest
	{
		public BasicPlayerRequest(string secretKey, string sessionToken, string businessToken)
			: base(secretKey, sessionToken, businessToken)
		{
		}
	}
}
