using PirateKings.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    /// <summary>
    /// The mission card as it is opened: which mission, how far the player is, what opened it and
    /// the time left.
    /// </summary>
    public class MissionCommonAnalyticsData
    {
        public MissionCommonAnalyticsData(MissionCardData cardData, string triggerSource, int remainingTimeInSeconds)
        {
            MissionId = cardData.MissionId;
            CurrentTargetIndex = cardData.GetCurrentTargetIndex();
            TargetsAmount = cardData.TargetsAmount;
            TriggerSource = triggerSource;
            RemainingTimeInSeconds = remainingTimeInSeconds;
        }

        public string MissionId { get; private set; }
        public int CurrentTargetIndex { get; private set; }
        public int TargetsAmount { get; private set; }
        public string TriggerSource { get; private set; }
        public int RemainingTimeInSeconds { get; private set; }
    }
}
