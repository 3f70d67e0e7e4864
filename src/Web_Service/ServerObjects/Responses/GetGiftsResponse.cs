/*
 * The server's reply listing the gifts waiting for the player to claim.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.Responses
{
    public class GetGiftsResponse : BaseServerResponse
    {
        public List<GiftData> Gifts;
    }
}
