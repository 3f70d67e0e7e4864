namespace PirateKings.Framework.DataTypes.MiniGames
{
    /// <summary>
    /// Asks the mini-game manager to start a game; each game's request adds the data it needs.
    /// </summary>
    public class StartMiniGameRequest
    {
        public StartMiniGameRequest(MiniGameNameType type)
        {
            Type = type;
        }

        public MiniGameNameType Type { get; private set; }
    }
}
