namespace PirateKings.Framework.Views.FriendsConnect
{
    /// <summary>
    /// A row of the requests tab: the player who asked to be a friend.
    /// </summary>
    public class MatiesRequestViewData
    {
        public MatiesRequestViewData(SimplePlayer simplePlayer)
        {
            SimplePlayer = simplePlayer;
        }

        public SimplePlayer SimplePlayer { get; private set; }
    }
}
