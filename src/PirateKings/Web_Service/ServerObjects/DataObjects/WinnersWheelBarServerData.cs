namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The winners wheel's current bar: its index among the campaign's bars, the tokens gathered
    /// and needed, the spins it was worth, and its prize.
    /// </summary>
    public class WinnersWheelBarServerData
    {
        public int BarIndex;
        public int SpinsValue;
        public int CurrentTokensAmount;
        public int TotalTokensAmount;
        public WinnersWheelPrizeType PrizeType;
        public WinnersWheelPrizeDisplayServerData PrizeDisplay;
    }
}
