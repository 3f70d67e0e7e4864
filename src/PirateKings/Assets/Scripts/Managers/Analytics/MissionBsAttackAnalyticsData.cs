/*
 * Bundles the outcome of one attack for analytics: bomb and item ids, a result string, the maximum
 * hp, per-item locations and hp, the prize claimed and an optional boss type.
 */
using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public class MissionBsAttackAnalyticsData
    {
        /// <summary>
        /// bossType is the only optional argument, so it comes last; itemLocation lands in the
        /// plural ItemsLocation, and all three dictionaries are stored by reference, so later
        /// changes to them show here.
        /// </summary>
        public MissionBsAttackAnalyticsData(Dictionary<string, int> itemLocation, Dictionary<string, int> itemsHp, int maxHp, string bombId, string itemId, string result, Dictionary<string, long> prizeClaimed, string bossType = "")
        {
            BossType = bossType;
            BombId = bombId;
            ItemId = itemId;
            Result = result;
            MaxHp = maxHp;
            ItemsLocation = itemLocation;
            PrizeClaimed = prizeClaimed;
            ItemsHp = itemsHp;
        }

        public string BossType { get; private set; }
        public string BombId { get; private set; }
        public string ItemId { get; private set; }
        public string Result { get; private set; }
        public int MaxHp { get; private set; }
        public Dictionary<string, long> PrizeClaimed { get; private set; }
        public Dictionary<string, int> ItemsLocation { get; private set; }
        public Dictionary<string, int> ItemsHp { get; private set; }
    }
}
