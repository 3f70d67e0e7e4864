/// <summary>
/// Which page of the send-gifts screen the player saw, as analytics reports it.
/// </summary>
public enum GiftSendScreenState
{
    None,
    Friends,
    NoFriends
}
