namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// An attack on one item of an island: the random target's, a friend's (by secret key) or a
    /// revenge target's (by its index in the revenge list).
    /// </summary>
    public class AttackRequest : BasePlayerRequest
    {
        public AttackRequest(string secretKey, string sessionToken, string businessToken, IslandItemType targetItem, string friendSecretKey, int revengeIndex)
            : base(secretKey, sessionToken, businessToken)
        {
            TargetItem = targetItem;
            FriendSecretKey = friendSecretKey;
            RevengeIndex = revengeIndex;
        }

        public IslandItemType TargetItem { get; private set; }
        public string FriendSecretKey { get; private set; }
        public int RevengeIndex { get; private set; }
    }
}
