using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// A request about one other player (invite, approve, decline, remove), named by that player's
    /// secret key.
    /// </summary>
    public class FriendActionRequest : BasePlayerRequest
    {
        public FriendActionRequest(string secretKey, string sessionToken, string businessToken, string friendSecretKey)
            : base(secretKey, sessionToken, businessToken)
        {
            FriendSecretKey = friendSecretKey;
        }

        public string FriendSecretKey { get; private set; }
    }
}
