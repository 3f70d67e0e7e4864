using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Looks a player up by the share code another player gave out.
    /// </summary>
    public class GetPlayerByCodeRequest : BasePlayerRequest
    {
        public GetPlayerByCodeRequest(string secretKey, string sessionToken, string businessToken, string code)
            : base(secretKey, sessionToken, businessToken)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }
}
