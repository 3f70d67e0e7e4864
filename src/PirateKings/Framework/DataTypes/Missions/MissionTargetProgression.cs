/*
 * Tracks the current and goal values of a target's progress. The goal is fixed at construction,
 * and only the current value changes afterwards, through UpdateCurrentProgress.
 */
using System.Text;


namespace PirateKings.Framework.DataTypes.Missions
{
    public class MissionTargetProgression
    {
        #region Constructor

        public MissionTargetProgression()
        {
        }

        public MissionTargetProgression( int currentValue, int goalValue )
        {
            CurrentValue = currentValue;
            GoalValue    = goalValue;
        }

        #endregion

        #region API

        public int CurrentValue { get; private set; }

        public int GoalValue { get; private set; }

        public void UpdateCurrentProgress( int currentValue )
        {
            // Overwrites without clamping, so a value above the goal or below zero is stored as
            // given.
            CurrentValue = currentValue;
        }

        #endregion

        #region Helper Methods

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Produces two lines, for example "CurrentValue = 3" followed by "GoalValue = 10".
            sb.AppendLine("CurrentValue = "   + CurrentValue);
            sb.AppendLine("GoalValue = "      + GoalValue);

            return sb.ToString();
        }

        #endregion
    }
}
