/*
 * Request object with no members of its own; the constructor forwards the three credential strings
 * to BasePlayerRequest.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Web_Service.ServerObjects.Requests
{
	public class GetGiftsRequest : BasePlayerRequest
	{
		public GetGiftsRequest (string secretKey, string sessionToken, string businessToken) 
			: base(secretKey, sessionToken, businessToken)
		{
			
		}
	}
}
