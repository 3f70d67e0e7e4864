namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// One reward of a race chest or of the grand prize.
    /// </summary>
    public class RaceValuableGift
    {
        public RaceValuableType Type;
        public long Amount;

        public override string ToString()
        {
            return $"{Amount:N0} {Type}";
        }
    }
}
