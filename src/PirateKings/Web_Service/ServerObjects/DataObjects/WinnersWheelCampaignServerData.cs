using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The winners wheel campaign: how many bars it has, its cap, its time left and the pictures
    /// of its popups.
    /// </summary>
    public class WinnersWheelCampaignServerData
    {
        public int BarsCount;
        public int Cap;
        public long RemainingTimeInSeconds;
        public WinnersWheelPopupsData PopupsData;
    }
}
