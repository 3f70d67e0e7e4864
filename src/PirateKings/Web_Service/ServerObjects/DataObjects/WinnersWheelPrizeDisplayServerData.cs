using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// How a bar's prize is shown: its text and its rewards.
    /// </summary>
    public class WinnersWheelPrizeDisplayServerData
    {
        public string PrizeText;
        public List<WinnersWheelPrizeData> Prizes;
    }
}
