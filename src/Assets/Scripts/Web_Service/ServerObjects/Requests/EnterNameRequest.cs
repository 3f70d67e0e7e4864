/*
 * Carries a chosen name with the player's credentials; CKMClient serializes it to JSON, so Name is
 * the key the server reads.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class EnterNameRequest : BasePlayerRequest
    {
        public EnterNameRequest(string secretKey, string sessionToken, string businessToken, string name)
            : base(secretKey, sessionToken, businessToken)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
