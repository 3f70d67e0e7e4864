/*
 * Player request that adds a public integer TopPlayerIndex to the base key and tokens. The
 * constructor passes the key and tokens to BasePlayerRequest and stores the given index.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
	class ViewTopPlayerIslandRequest : BasePlayerRequest
	{
		public int TopPlayerIndex;

		public ViewTopPlayerIslandRequest(string secretKey, string sessionToken, string businessToken, int topPlayerIndex)
			: base(secretKey, sessionToken, businessToken)
		{
			TopPlayerIndex = topPlayerIndex;
		}
	}
}
