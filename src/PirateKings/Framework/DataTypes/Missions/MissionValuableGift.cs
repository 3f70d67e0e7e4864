namespace PirateKings.Framework.DataTypes.Missions
{
    /// <summary>
    /// One mission prize: a valuable and its amount.
    /// </summary>
    public class MissionValuableGift
    {
        public MissionValuableGift(MissionValuableType type, long amount)
        {
            Type = type;
            Amount = amount;
        }

        public MissionValuableType Type { get; private set; }

        public long Amount { get; private set; }
    }
}
