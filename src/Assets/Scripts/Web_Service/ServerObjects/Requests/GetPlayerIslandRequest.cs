namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Asks for another player's island, named by that player's secret key.
    /// </summary>
    public class GetPlayerIslandRequest : BasePlayerRequest
    {
        public GetPlayerIslandRequest(string secretKey, string sessionToken, string businessToken, string playerSecretKey)
            : base(secretKey, sessionToken, businessToken)
        {
            PlayerSecretKey = playerSecretKey;
        }

        public string PlayerSecretKey { get; private set; }
    }
}
