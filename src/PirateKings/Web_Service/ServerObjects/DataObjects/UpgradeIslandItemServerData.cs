using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The upgraded item's level and the target's progress after the upgrade.
    /// </summary>
    public class UpgradeIslandItemServerData
    {
        public int ItemLevel;
        public bool IsTargetCompleted;
        public MissionTargetProgressionServerData TargetProgression;
    }
}
