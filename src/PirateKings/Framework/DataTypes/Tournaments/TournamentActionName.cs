/*
 * Tournament actions with explicit values 0 to 14, each used once. The first four members and
 * GoldenWedge match ChallengeActionDetalied's values.
 */
namespace PirateKings.Framework.DataTypes.Tournaments
{

    public enum TournamentActionName
    {
        StealNonCashKing = 0,
        StealFromCashKing = 1,
        AttackShield = 2,
        AttackDamage = 3,
        AttackReDamage = 4,
        GoldenWedge = 5,
        SpinXTimes = 6,
        UpgradeIslandItem = 7,
        CompleteQuest = 8,
        IapPurchase = 9,
        BombStrike = 10,
        PickUntilFail = 11,
        AttackDestroy = 12,
		Purchase = 13,
        BombStrikeDestroyItem = 14
    }
}
