using System.Collections.Generic;

namespace Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's friends and the code other players enter to find the player.
    /// </summary>
    public class GetFriendsResponse : BaseServerResponse
    {
        public List<SimplePlayer> Friends;
        public string ShareCode;
    }
}
