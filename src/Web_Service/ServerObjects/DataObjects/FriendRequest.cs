namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A friend request the player has received; IFriendsManager hands a list of them on.
    /// </summary>
    public class FriendRequest
    {
        public SimplePlayer Player;
    }
}
