/*
 * Gift valuables 0 to 3, matching ChallengeGiftValuableType member for member.
 */
namespace PirateKings.Framework.DataTypes.Tournaments
{
	public enum TournamentGiftValuableType
	{
	    Cash = 0,
		Spins = 1,
		DailyCoins = 2,
		Shield = 3
	}
}
