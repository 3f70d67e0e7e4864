namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// What a wheel spin did to the winners wheel bar: the tokens it earned, the bar's tokens now
    /// and whether it completed the bar.
    /// </summary>
    public class WinnersWheelSpinResultData
    {
        public int EarnedTokens;
        public int CurrentTokensAmount;
        public int TotalTokensAmount;
        public bool IsBarCompleted;
    }
}
