/*
 * Builds a start request for the PickUntilFail mini game, passing that game name to the base
 * request and keeping the supplied data.
 */
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;

namespace PirateKings.Framework.DataTypes.MiniGames
{
    public class StartPickUntilFailRequest : StartMiniGameRequest
    {
        public StartPickUntilFailRequest(MiniGamePickUntilFailData data) : base(MiniGameNameType.PickUntilFail)
        {
            Data = data;
        }

        public MiniGamePickUntilFailData Data { get; private set; }
    }
}
