using System;

namespace PirateKings
{
    /// <summary>
    /// A wheel segment's pay-out, read once from its slot. A type name the game does not know
    /// reads as cash.
    /// </summary>
    public class WheelSegmentEconomy
    {
        public WheelSegmentEconomy(WheelEconomyDataSlot slot)
        {
            SlotId = slot.Id;
            Parameter1 = slot.Parameter1;
            WheelEconomyType type;
            EconomyType = Enum.TryParse(slot.Type, true, out type) ? type : WheelEconomyType.Cash;
        }

        public int SlotId { get; private set; }
        public WheelEconomyType EconomyType { get; private set; }
        public long Parameter1 { get; private set; }
    }
}
