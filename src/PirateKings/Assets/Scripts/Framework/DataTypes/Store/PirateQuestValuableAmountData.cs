using PirateKings.Framework.DataTypes.PirateQuests;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Store
{
    /// <summary>
    /// A quest's reward: what it gives and how much.
    /// </summary>
    public class PirateQuestValuableAmountData
    {
        public RewardType RewardType { get; set; }
        public long Amount { get; set; }
    }
}
