namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// The friend that the send-shield popup offers to send a shield to.
    /// </summary>
    public class SendShieldToFriendPopupData : PopupData
    {
        public SendShieldToFriendPopupData(SimplePlayer friend)
        {
            Friend = friend;
        }

        public SimplePlayer Friend { get; private set; }
    }
}
