/*
 * Copies the prize display's text and prize list from the server data into read-only properties.
 */
using System.Collections.Generic;
using PirateKings.Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    /// <summary>
    /// The back of the winners wheel: the bar's prize text and rewards.
    /// </summary>
    public class WinnersWheelBackViewData
    {
        public string PrizeText { get; private set; }
        public List<WinnersWheelPrizeData> Prizes { get; private set; }

        public static WinnersWheelBackViewData CreateFromServerData(WinnersWheelPrizeDisplayServerData prizeDisplay)
        {
            return new WinnersWheelBackViewData
            {
                PrizeText = prizeDisplay.PrizeText,
                Prizes = prizeDisplay.Prizes ?? new List<WinnersWheelPrizeData>()
            };
        }
    }
}
