/*
 * Reply to an avatar purchase, with its public fields filled from the reply's JSON.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Responses
{
    public class BuyPirateAvatarResponse : BaseServerResponse
    {
        public string PirateAvatar;
        public string Level;
        public int Version;
    }
}
