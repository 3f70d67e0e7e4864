namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// One slot of a race wheel reel and the miles it wins.
    /// </summary>
    public class RaceReelSlotData
    {
        public int SlotId;
        public int WinAmount;

        public override string ToString()
        {
            return $"SlotId={SlotId} WinAmount={WinAmount}";
        }
    }
}
