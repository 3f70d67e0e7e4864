using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Asks for one album with its sets, cards and the player's cards of it.
    /// </summary>
    public class GetAlbumDataRequest : BasePlayerRequest
    {
        public GetAlbumDataRequest(string secretKey, string sessionToken, string businessToken, string albumId)
            : base(secretKey, sessionToken, businessToken)
        {
            AlbumId = albumId;
        }

        public string AlbumId { get; private set; }
    }
}
