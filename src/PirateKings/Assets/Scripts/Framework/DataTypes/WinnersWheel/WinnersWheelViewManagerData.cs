/*
 * Flattens a winners wheel campaign response into read-only view values. Bar index and token
 * counts come from the wheel bar data. Bar count, remaining time and popups come from the campaign
 * data.
 */
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using PirateKings.Web_Service.ServerObjects.Responses;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
    /// <summary>
    /// The front of the winners wheel: the bar's progress, the campaign's time left, the bar's
    /// prize game and the campaign's popup pictures.
    /// </summary>
    public class WinnersWheelViewManagerData
    {
        public int BarIndex { get; private set; }
        public int BarsCount { get; private set; }
        public int CurrentTokensAmount { get; private set; }
        public int TotalTokensAmount { get; private set; }
        public long RemainingTimeInSeconds { get; private set; }
        public MiniGameNameType PrizeType { get; private set; }
        public WinnersWheelPopupsData PopupsData { get; private set; }

        public static WinnersWheelViewManagerData CreateFromServerData(GetWinnersWheelCampaignResponse response)
        {
            // The response, its WheelBarData and its CampaignData are all dereferenced, so none of
            // them may be null.
            return new WinnersWheelViewManagerData
            {
                BarIndex = response.WheelBarData.BarIndex,
                BarsCount = response.CampaignData.BarsCount,
                CurrentTokensAmount = response.WheelBarData.CurrentTokensAmount,
                TotalTokensAmount = response.WheelBarData.TotalTokensAmount,
                RemainingTimeInSeconds = response.CampaignData.RemainingTimeInSeconds,
                PrizeType = response.WheelBarData.PrizeType == WinnersWheelPrizeType.Pinata ? MiniGameNameType.Pinata : MiniGameNameType.None,
                PopupsData = response.CampaignData.PopupsData
            };
        }
    }
}
