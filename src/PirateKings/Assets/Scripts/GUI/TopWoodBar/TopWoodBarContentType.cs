/*
 * Content kinds the top wood bar can show, as passed to ITopWoodBar.Show.
 */
namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
	public enum TopWoodBarContentType
	{
		Leaderboard,
		Gifting,
		PremiumStore,
		Attack,
        Steal,
        FriendsConnect
	}
}
