/*
 * Mission target game kinds; None is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
	public enum MissionTargetGameType
    {
        None,
        BombStrike,
        BombStrikeBoss,
        BuildYourIsland
    }
}
