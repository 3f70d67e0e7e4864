/*
 * Holds the texts shown for a mission target: two story lines, an action, a goal, and completion
 * lines plus an action for both the target and the whole mission. Two factories fill them. One
 * reads mock data, which has a separate source field for every property. The other reads server
 * data, whose description has fewer fields, so several properties share the same source.
 */
using PirateKings.Framework.ScriptableObjectTypes;
using Web_Service.ServerObjects.DataObjects;


namespace PirateKings.Framework.DataTypes.Missions
{
    public class MissionTargetDescriptionData
    {
        public MissionTargetDescriptionData()
        {
        }

        public string StoryLine1 { get; private set; }

        public string StoryLine2 { get; private set; }

        public string Action { get; private set; }

        public string InTargetGoal { get; private set; }

        public string TargetGoalCompletionLine1 { get; private set; }

        public string TargetGoalCompletionLine2 { get; private set; }

        public string TargetGoalCompletionAction { get; private set; }

        public string MissionGoalCompletionLine1 { get; private set; }

        public string MissionGoalCompletionLine2 { get; private set; }

        public string MissionGoalCompletionAction { get; private set; }

        public static MissionTargetDescriptionData CreateFromMockData(MissionMockData missionMockData)
        {
            // Copies each mock field one to one, so the target and mission completion texts can
            // differ.
            var data = new MissionTargetDescriptionData
            {
                StoryLine1                                 = missionMockData.TargetStoryLine1,
                StoryLine2                                 = missionMockData.TargetStoryLine2,
                Action                                     = missionMockData.TargetAction,
                InTargetGoal                               = missionMockData.TargetGoal,
                TargetGoalCompletionLine1                  = missionMockData.TargetGoalCompletionLine1,
                TargetGoalCompletionLine2                  = missionMockData.TargetGoalCompletionLine2,
                TargetGoalCompletionAction                 = missionMockData.TargetGoalCompletionAction,
                MissionGoalCompletionLine1                 = missionMockData.MissionGoalCompletionLine1,
                MissionGoalCompletionLine2                 = missionMockData.MissionGoalCompletionLine2,
                MissionGoalCompletionAction                = missionMockData.MissionGoalCompletionAction
            };

            return data;
        }

        /// <summary>
        /// Expects a non-null description whose InstructionsStory and GoalCompletion each have at
        /// least two entries, since elements 0 and 1 are read directly; a shorter collection fails
        /// on the index.
        /// </summary>
        public static MissionTargetDescriptionData CreateFromServerData( MissionTargetDescriptionServerData serverDescriptionData )
        {
            // The mission completion lines and action are copied from the same GoalCompletion and
            // GoalCompletionAction values as the target completion ones, so both sets show
            // identical text.
            var data = new MissionTargetDescriptionData
            {
                StoryLine1                  = serverDescriptionData.InstructionsStory[ 0 ],
                StoryLine2                  = serverDescriptionData.InstructionsStory[ 1 ],
                Action                      = serverDescriptionData.InstructionAction,
                InTargetGoal                = serverDescriptionData.Goal,
                TargetGoalCompletionLine1   = serverDescriptionData.GoalCompletion[ 0 ],
                TargetGoalCompletionLine2   = serverDescriptionData.GoalCompletion[ 1 ],
                TargetGoalCompletionAction  = serverDescriptionData.GoalCompletionAction,
                MissionGoalCompletionLine1  = serverDescriptionData.GoalCompletion[ 0 ],
                MissionGoalCompletionLine2  = serverDescriptionData.GoalCompletion[ 1 ],
                MissionGoalCompletionAction = serverDescriptionData.GoalCompletionAction,
            };

            return data;
        }
    }
}
