namespace PirateKings.Web_Service.ServerObjects.Wheel
{
    /// <summary>
    /// A wheel's slots in segment order.
    /// </summary>
    public class WheelEconomyData
    {
        public WheelEconomyDataSlot[] Slots;
    }
}
