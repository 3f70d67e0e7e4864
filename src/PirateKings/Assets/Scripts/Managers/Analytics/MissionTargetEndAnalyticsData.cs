/*
 * Records how a mission target ended: whether the target was completed, whether its time ran out,
 * and the claimed prizes if any. All three are set once in the constructor and are read-only from
 * outside.
 */
using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public class MissionTargetEndAnalyticsData
    {
        public MissionTargetEndAnalyticsData(bool isTargetCompleted, bool isTimeEnded, System.Collections.Generic.Dictionary<string, long> prizeClaimed = null)
        {
            IsTargetCompleted = isTargetCompleted;
            IsTimeEnded = isTimeEnded;
            // The dictionary is stored by reference and stays null when no prizes are passed.
            PrizeClaimed = prizeClaimed;
        }

        public bool IsTimeEnded
        {
            get;
            private set;
        }

        public bool IsTargetCompleted
        {
            get;
            private set;
        }

        public Dictionary<string, long> PrizeClaimed
        {
            get;
            private set;
        }
    }
}
