/*
 * Mission timer end triggers; MainIndicator, being zero, is the default.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
    public enum MissionTimerEndedTrigger
    {
        MainIndicator,
        AfterLogin,
        MissionCard,
        MissionTarget
    }
}
