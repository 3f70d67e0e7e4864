using System.Collections.Generic;
using PirateKings.Framework.Helpers;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A gift waiting for the player: what it gives, who or what sent it, whether the player has
    /// seen it and how long it can still be claimed.
    /// </summary>
    public class GiftData
    {
        public enum SourceType
        {
            Player,
            CRM,
            MissionPrize,
            MissionGrandPrize,
            RaceMilestone,
            Collections
        }

        public enum StatusType
        {
            New,
            Seen
        }

        public string GiftId;
        public List<ValuablesAmountData> Valuables;
        public SourceType Source;
        public GiftPlayer From;
        public string CampaignName;
        public string CampaignIconUrl;
        public StatusType Status;
        public int ExpiresInSecs;

        /// <summary>
        /// A gift can be claimed while it has a valuable and time left.
        /// </summary>
        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(GiftId) && Valuables != null && Valuables.Count > 0 && ExpiresInSecs > 0; }
        }

        public string GetCampaignName()
        {
            return string.IsNullOrEmpty(CampaignName) ? GiftSenderNameFallbacks.DEFAULT_GIFT_SENDER_NAME : CampaignName;
        }

        public string GetSenderName()
        {
            switch (Source)
            {
                case SourceType.MissionPrize:
                    return GiftSenderNameFallbacks.MISSION_PRIZE_SENDER_NAME;
                case SourceType.MissionGrandPrize:
                    return GiftSenderNameFallbacks.MISSION_GRAND_PRIZE_SENDER_NAME;
                case SourceType.RaceMilestone:
                    return GiftSenderNameFallbacks.RACE_MILESTONE_GIFT_TEXT;
                case SourceType.Collections:
                    return GiftSenderNameFallbacks.COLLECTIONS_GIFT_SENDER_NAME;
                default:
                    return GiftSenderNameFallbacks.DEFAULT_GIFT_SENDER_NAME;
            }
        }
    }
}
