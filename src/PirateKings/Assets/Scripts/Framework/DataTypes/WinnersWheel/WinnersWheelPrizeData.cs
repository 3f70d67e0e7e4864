namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    /// <summary>
    /// One reward of a winners wheel bar.
    /// </summary>
    public class WinnersWheelPrizeData
    {
        public WinnersWheelValuableType Type;
        public long Amount;

        public override string ToString()
        {
            return $"{Amount:N0} {Type}";
        }
    }
}
