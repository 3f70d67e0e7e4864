/*
 * Reschedules push notifications for the BombStrike mini game.
 */
namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
    public interface IBombStrikeMiniGameManager
    {
        void ReschedulePushNotifications();
    }
}
