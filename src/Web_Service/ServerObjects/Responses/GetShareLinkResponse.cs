/*
 * The server's reply carrying a link the player can share.
 */
namespace Web_Service.ServerObjects.Responses
{
    public class GetShareLinkResponse : BaseServerResponse
    {
        public string ShareLink;
    }
}
