/*
 * Challenge gift valuables numbered explicitly 0 to 3, matching TournamentGiftValuableType member
 * for member.
 */
namespace PirateKings.Framework.DataTypes.Challenges
{
    public enum ChallengeGiftValuableType
    {
		Cash = 0,
        Spins = 1,
        DailyCoins = 2,
        Shield = 3
    }
}
