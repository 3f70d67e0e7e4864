/*
 * Carries one language code with the player's credentials for SetLanguage; it is serialized to
 * JSON with LanguageCode as the key.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class SetLanguageRequest : BasePlayerRequest
    {
        public SetLanguageRequest(string secretKey, string sessionToken, string businessToken, string languageCode)
            : base(secretKey, sessionToken, businessToken)
        {
            LanguageCode = languageCode;
        }

        public string LanguageCode { get; private set; }
    }
}
