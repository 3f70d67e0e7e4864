using PirateKings.Framework.DataTypes.MiniGames.BombStrike;

namespace PirateKings.Framework.DataTypes.MiniGames
{
    /// <summary>
    /// Request that starts the bomb strike game with the map fetched from the server.
    /// </summary>
    public class StartBombStrikeMiniGameRequest : StartMiniGameRequest
    {
        public StartBombStrikeMiniGameRequest(BombStrikeMiniGameData data) : base(MiniGameNameType.BombStrike)
        {
            Data = data;
        }

        public BombStrikeMiniGameData Data { get; private set; }
    }
}
