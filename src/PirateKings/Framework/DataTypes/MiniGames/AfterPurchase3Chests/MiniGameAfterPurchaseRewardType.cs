/*
 * Reward kinds of the after-purchase chests mini game; None is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests
{
    public enum MiniGameAfterPurchaseRewardType
    {
        None,
        Cash,
        Spins,
        PowerUpSpinRegeneration,
        PowerUpSpinCap
    }
}
