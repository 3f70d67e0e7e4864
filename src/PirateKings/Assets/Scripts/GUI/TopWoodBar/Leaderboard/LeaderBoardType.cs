/*
 * Leaderboard scope; Global, not None, is the zero default value.
 */
namespace PirateKings.Assets.Scripts.GUI.TopWoodBar.Leaderboard
{
	public enum LeaderBoardType
	{
		Global,
		Friends,
		None
	}
}
