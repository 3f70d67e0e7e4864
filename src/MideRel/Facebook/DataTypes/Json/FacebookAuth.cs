/*
 * Newtonsoft.Json model mapping the accessToken, userID, expiresIn and signedRequest keys onto
 * Pascal-case properties. ExpiresIn is parsed as an integer.
 */
using Newtonsoft.Json;

namespace MideRel.Facebook.DataTypes.Json
{
    public class FacebookAuth
    {
        [JsonProperty(PropertyName = "accessToken")]
        public string AccessToken { get; set; }
        [JsonProperty(PropertyName = "userID")]
        public string UserId { get; set; }
        [JsonProperty(PropertyName = "expiresIn")]
        public int ExpiresIn { get; set; }
        [JsonProperty(PropertyName = "signedRequest")]
        public string SignedRequest { get; set; }
    }
}
