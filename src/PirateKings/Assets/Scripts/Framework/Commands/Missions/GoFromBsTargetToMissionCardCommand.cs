using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    /// <summary>
    /// Leaves a bomb strike target (plain or boss) for the mission card, the way
    /// GoFromTargetToMissionCardCommand does.
    /// </summary>
    public class GoFromBsTargetToMissionCardCommand : GoFromTargetToMissionCardCommand
    {
        public GoFromBsTargetToMissionCardCommand(ExitTargetSceneData exitTargetSceneData)
            : base(new ExitBsTargetSceneData
            {
                IsTargetCompleted = exitTargetSceneData.IsTargetCompleted,
                HasTimeEnded = exitTargetSceneData.HasTimeEnded,
                TargetType = exitTargetSceneData.TargetType
            })
        {
        }
    }
}
