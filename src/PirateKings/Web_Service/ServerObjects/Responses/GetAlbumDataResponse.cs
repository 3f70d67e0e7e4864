using System.Collections.Generic;
using PirateKings.Collections.Definitions;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// One album and the player's cards of it, by card id.
    /// </summary>
    public class GetAlbumDataResponse : BaseServerResponse
    {
        public AlbumDefinition Album;
        public Dictionary<string, BaseCardDefinition> CardsInventory;
    }
}
