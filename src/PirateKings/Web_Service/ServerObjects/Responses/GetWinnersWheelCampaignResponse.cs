using PirateKings.Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's winners wheel campaign; no bar means there is no campaign running.
    /// </summary>
    public class GetWinnersWheelCampaignResponse : BaseServerResponse
    {
        public WinnersWheelBarServerData WheelBarData;
        public WinnersWheelCampaignServerData CampaignData;

        public override bool IsDataValid()
        {
            return IsValid && WheelBarData != null && CampaignData != null && WheelBarData.PrizeDisplay != null
                && WheelBarData.TotalTokensAmount > 0 && WheelBarData.BarIndex < CampaignData.BarsCount;
        }
    }
}
