/*
 * Target progress states, implicitly 0 to 3, with None as the default.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
    public enum MissionTargetStatus
    {
        None,
        Locked,
        Current,
        Completed
    }
}
