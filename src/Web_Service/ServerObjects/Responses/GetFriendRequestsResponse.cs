/*
 * The server's reply listing the friend requests the player has received.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace Web_Service.ServerObjects.Responses
{
    public class GetFriendRequestsResponse : BaseServerResponse
    {
        public List<FriendRequest> FriendRequests;
    }
}
