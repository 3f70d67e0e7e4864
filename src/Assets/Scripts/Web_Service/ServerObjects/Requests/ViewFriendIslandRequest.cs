/*
 * Player request that adds a public FriendScopedId field to the base key and tokens. The
 * constructor passes the key and tokens to BasePlayerRequest and stores the given ID.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
	class ViewFriendIslandRequest : BasePlayerRequest
	{
		public string FriendScopedId;

		public ViewFriendIslandRequest(string secretKey, string sessionToken, string businessToken, string friendScopedId)
			: base(secretKey, sessionToken, businessToken)
		{
			FriendScopedId = friendScopedId;
		}
	}
}
