/*
 * Explicit values 0 to 3 fix each member's number.
 */
namespace Web_Service.ServerObjects.DataObjects
{
    public enum BombStrikePrizeType
    {
        None = 0,
        Cash = 1,
        Spins = 2,
        DailyCoins = 3
    }
}
