/*
 * Request object with no extra data; it passes the three credential strings to BasePlayerRequest.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Web_Service.ServerObjects.Requests
{
	public class GetGiftDataRequest : BasePlayerRequest
	{
		public GetGiftDataRequest (string secretKey, string sessionToken, string businessToken) 
			: base(secretKey, sessionToken, businessToken)
		{ }
	}
}
