/*
 * Popup payload carrying one integer multiplier, fixed at construction.
 */
namespace PirateKings.Framework.DataTypes
{
    public class NewWheelBetMultiplierPopupData : PopupData
    {
        public NewWheelBetMultiplierPopupData(int multiplier)
        {
            Multiplier = multiplier;
        }

        public int Multiplier { get; private set; }
    }
}
