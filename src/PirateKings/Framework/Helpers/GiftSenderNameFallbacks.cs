/*
 * Fixed display names for gift senders. Because they are const, their values are compiled into
 * each assembly that references them.
 */
namespace PirateKings.Framework.Helpers
{
    public static class GiftSenderNameFallbacks
    {
        public const string MISSION_PRIZE_SENDER_NAME = "Mission Prize";
        public const string MISSION_GRAND_PRIZE_SENDER_NAME = "Grand Prize";
        public const string RACE_MILESTONE_GIFT_TEXT = "Race Loot";
        public const string COLLECTIONS_GIFT_SENDER_NAME = "Pirate Album";
        public const string DEFAULT_GIFT_SENDER_NAME = "Pirate Kings";
    }
}
