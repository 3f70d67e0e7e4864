/*
 * Where an album was opened from; NavButton is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes.Collections
{
    public enum OpenAlbumTriggerType
    {
        NavButton,
        Menu,
        PromoPopup
    }
}
