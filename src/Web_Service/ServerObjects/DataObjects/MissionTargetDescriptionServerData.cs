namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The texts of a target: two story lines, the action, the goal and two completion lines.
    /// </summary>
    public class MissionTargetDescriptionServerData
    {
        public string[] InstructionsStory;
        public string InstructionAction;
        public string Goal;
        public string[] GoalCompletion;
        public string GoalCompletionAction;
    }
}
