namespace PirateKings
{
    /// <summary>
    /// One slot of a wheel as the server sends it: its id, its type name and its amount.
    /// </summary>
    public class WheelEconomyDataSlot
    {
        public int Id;
        public string Type;
        public long Parameter1;
    }
}
