/*
 * Holds a target's progress counts, printed as current over goal, e.g. "3/10".
 */
namespace Web_Service.ServerObjects.DataObjects
{
    public class MissionTargetProgressionServerData
    {
        public int CurrentAmount;
        public int GoalAmount;

        public override string ToString()
        {
            return CurrentAmount + "/" + GoalAmount;
        }
    }
}
