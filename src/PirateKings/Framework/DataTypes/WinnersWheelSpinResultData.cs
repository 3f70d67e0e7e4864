namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// What a wheel spin added to the winners wheel bar, as the spin response reports it.
    /// </summary>
    public class WinnersWheelSpinResultData
    {
        public int BarIndex;
        public int PointsEarned;
    }
}
