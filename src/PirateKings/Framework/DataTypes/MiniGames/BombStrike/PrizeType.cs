/*
 * Bomb strike prize kinds; None is zero, so it is the default value.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public enum PrizeType
    {
        None = 0,
        Cash = 1,
        Spins = 2,
        DailyCoins = 3
    }
}
