/*
 * Syncs the bombs display and promises the out-of-bombs message.
 */
using RSG;

namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
    public interface IBombStrikeBombsIndicator
    {
        void SyncBombsBalance();
        IPromise ShowOutOfBombsMessage();
    }
}
