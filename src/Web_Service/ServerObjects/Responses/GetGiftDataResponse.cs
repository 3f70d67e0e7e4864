using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The gift boxes the player can send and the friends already sent one today.
    /// </summary>
    public class GetGiftDataResponse : BaseServerResponse
    {
        public List<GiftBoxData> GiftBoxes;
        public List<string> SentTo;
    }
}
