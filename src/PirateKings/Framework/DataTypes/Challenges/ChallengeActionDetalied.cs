/*
 * Challenge actions; values run 0 to 3 implicitly, and GoldenWedge is pinned to 5, leaving 4
 * unnamed.
 */
namespace PirateKings.Framework.DataTypes.Challenges
{
    public enum ChallengeActionDetalied
    {
        StealNonCashKing,
        StealFromCashKing,
        AttackShield,
        AttackDamage,
        GoldenWedge = 5
    }
}
