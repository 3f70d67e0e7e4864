/*
 * Holds an immutable pair, set in the constructor, of a valuable type and the amount one piñata
 * tap gives.
 */
using PirateKings.Framework.DataTypes.MiniGames;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata
{
    /// <summary>
    /// What one tap on a piñata gives.
    /// </summary>
    public class PinataTapRewardData
    {
        public PinataTapRewardData(MgapValuableType rewardType, long rewardAmount)
        {
            RewardType = rewardType;
            RewardAmount = rewardAmount;
        }

        public MgapValuableType RewardType { get; private set; }
        public long RewardAmount { get; private set; }
    }
}
