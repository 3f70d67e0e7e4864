namespace PirateKings.Web_Service.ServerObjects.Wheel
{
    /// <summary>
    /// One stake tier: its multiplier, the spins a spin costs and the wheel it spins.
    /// </summary>
    public class BetWheel
    {
        public int BetMultiplier;
        public int SpinCost;
        public WheelEconomyData Wheel;
    }
}
