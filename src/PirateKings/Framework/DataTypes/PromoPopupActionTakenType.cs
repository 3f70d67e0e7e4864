/*
 * Promo popup outcomes; Close is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum PromoPopupActionTakenType
    {
        Close,
        Commit,
        FriendPermissionsGranted
    }
}
