/*
 * Mini game names; None is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes.MiniGames
{
    public enum MiniGameNameType
    {
        None,
        PickUntilFail,
        GiftAfterPurchase3Chests,
        BombStrike,
        Pinata
    }
}
