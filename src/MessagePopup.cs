/// <summary>
/// The message popups that analytics reports by type.
/// </summary>
public class MessagePopup
{
    public enum PopupType
    {
        MissionFinished,
        BSTutorial,
        Pinata,
        FB_FriendPermissions,
        RaceTournamentOutOfCash
    }
}
