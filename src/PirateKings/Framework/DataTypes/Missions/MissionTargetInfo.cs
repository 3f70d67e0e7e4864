/*
 * Stores one target of a mission card: its position, its analytics id, its game type, its status
 * and its prizes. The status is the only field that can change after construction, through
 * SetStatus. A null prize list becomes an empty list, so Prizes and HasPrizes can always be read.
 */
using System.Collections.Generic;

namespace PirateKings.Framework.DataTypes.Missions
{
    /// <summary>
    /// One target of the mission card: where it stands in the mission, its game, its state and the
    /// prizes it pays when completed.
    /// </summary>
    public class MissionTargetInfo
    {
        public MissionTargetInfo(int targetIndex, string targetIdForAnalytics, MissionTargetGameType targetType, MissionTargetStatus status, List<MissionValuableGift> prizes)
        {
            TargetIndex = targetIndex;
            TargetIdForAnalytics = targetIdForAnalytics;
            TargetType = targetType;
            Status = status;
            Prizes = prizes ?? new List<MissionValuableGift>();
        }

        public int TargetIndex { get; private set; }

        public string TargetIdForAnalytics { get; private set; }

        public MissionTargetGameType TargetType { get; private set; }

        public MissionTargetStatus Status { get; private set; }

        public List<MissionValuableGift> Prizes { get; private set; }

        public bool HasPrizes
        {
            get { return Prizes.Count > 0; }
        }

        public void SetStatus(MissionTargetStatus status)
        {
            Status = status;
        }

        public MissionTargetInfo Clone()
        {
            // The copy gets its own prize list, so adding to or removing from it leaves this
            // target's list unchanged.
            return new MissionTargetInfo(TargetIndex, TargetIdForAnalytics, TargetType, Status, new List<MissionValuableGift>(Prizes));
        }
    }
}
