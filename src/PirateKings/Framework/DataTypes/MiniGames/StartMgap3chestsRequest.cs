/*
 * A start request for the after-purchase three-chest mini game that can carry its precomputed
 * reward data.
 */
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;

namespace PirateKings.Framework.DataTypes.MiniGames
{
    public class StartMGAP3ChestsRequest : StartMiniGameRequest
    {
        /// <summary>
        /// Data stays null with this constructor.
        /// </summary>
        public StartMGAP3ChestsRequest() : base(MiniGameNameType.GiftAfterPurchase3Chests)
        {
        }

        public StartMGAP3ChestsRequest(MiniGameAfterPurchase3ChestsReward data)
            : base(MiniGameNameType.GiftAfterPurchase3Chests)
        {
            Data = data;
        }

        public MiniGameAfterPurchase3ChestsReward Data { get; private set; }
    }
}
