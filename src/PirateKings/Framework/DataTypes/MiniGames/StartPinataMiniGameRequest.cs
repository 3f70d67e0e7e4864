/*
 * Builds a start request for the Pinata mini game, optionally carrying after-purchase pinata data.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;

namespace PirateKings.Framework.DataTypes.MiniGames
{
    public class StartPinataMiniGameRequest : StartMiniGameRequest
    {
        /// <summary>
        /// This constructor leaves Data null, so readers must handle a request without data.
        /// </summary>
        public StartPinataMiniGameRequest() : base(MiniGameNameType.Pinata)
        {
        }
        
        public StartPinataMiniGameRequest(MiniGameAfterPurchasePinataData data) : base(MiniGameNameType.Pinata)
        {
            Data = data;
        }

        public MiniGameAfterPurchasePinataData Data { get; private set; }
    }
}
