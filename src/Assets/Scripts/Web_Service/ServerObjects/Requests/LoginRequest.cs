/*
 * CKMClient.Login serializes this to JSON, so its public property names become the keys the server
 * reads. A valid reply to it supplies the tokens that every later request carries.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Opens a session. An empty secret key asks the server for a new player.
    /// </summary>
    public class LoginRequest
    {
        public enum PlatformType
        {
            Editor,
            Android,
            iOS,
            Web
        }

        /// <summary>
        /// The last argument is optional and stays null when it is left out.
        /// </summary>
        public LoginRequest(string secretKey, string deviceId, PlatformType platform, int gameVersion, string facebookToken = null)
        {
            SecretKey = secretKey;
            DeviceId = deviceId;
            Platform = platform;
            GameVersion = gameVersion;
            FacebookToken = facebookToken;
        }

        public string SecretKey { get; private set; }
        public string DeviceId { get; private set; }
        public PlatformType Platform { get; private set; }
        public int GameVersion { get; private set; }
        public string FacebookToken { get; private set; }
    }
}
