namespace PirateKings.Framework.DataTypes.Missions
{
    /// <summary>
    /// Fields shared by every mission target kind. They are set through protected setters by the
    /// derived types' factory methods.
    /// </summary>
    public class MissionTargetDataBase
    {
        public MissionTargetDataBase()
        {
        }

        public string MissionId { get; protected set; } // Id of the  target's mission

        public int TargetIndex { get; protected set; } // The target index in the missionTargets array

        public int EconomyId { get; protected set; }

        public string EconomyName { get; protected set; }

        public MissionTargetDescriptionData TargetDescriptionData { get; protected set; }
    }
}
