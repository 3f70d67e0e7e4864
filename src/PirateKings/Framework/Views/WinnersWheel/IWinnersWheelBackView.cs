/*
 * Fills a winners wheel back view with one prize row, or with two rows that each have their own
 * icon type and long amount.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;

namespace PirateKings.Framework.Views.WinnersWheel
{
    public interface IWinnersWheelBackView
    {
        void SetupSingleRowBackView(string prizeText, WinnersWheelValuableType typeIcon, long amount);

        void SetupDoubleRowBackView(string prizeText, WinnersWheelValuableType typeIcon1, long amount1,
            WinnersWheelValuableType typeIcon2, long amount2);
    }
}
