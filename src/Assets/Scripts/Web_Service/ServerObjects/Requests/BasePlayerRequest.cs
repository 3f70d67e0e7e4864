namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Base of every request sent for a logged-in player: the keys and session the login handed out.
    /// </summary>
    public abstract class BasePlayerRequest
    {
        protected BasePlayerRequest(string secretKey, string sessionToken, string businessToken)
        {
            SecretKey = secretKey;
            SessionToken = sessionToken;
            BusinessToken = businessToken;
        }

        public string SecretKey { get; private set; }
        public string SessionToken { get; private set; }
        public string BusinessToken { get; private set; }
    }
}
