/*
 * Starts, recovers, loads and unloads mini games by type. IsMiniGameInProgress can be set from
 * outside, unlike the running flags, and Load and Unload return promises that callers can chain
 * on.
 */
using PirateKings.Framework.DataTypes.MiniGames;
using RSG;

namespace PirateKings.Framework.Services
{
    public interface IMiniGameManager
    {
        bool IsMiniGameRunning { get; }
        bool IsMiniGameTeaserRunning { get; }
        bool IsMiniGameInProgress { get; set; }
        void StartMiniGameRecovery(StartMiniGameRequest request);
        void StartMiniGame(StartMiniGameRequest request);
        void PlayMiniGameTeaser(MiniGameNameType miniGameType);
        IPromise LoadMiniGame(MiniGameNameType miniGame);
        IPromise UnloadMiniGame(MiniGameNameType miniGame);
    }

}
