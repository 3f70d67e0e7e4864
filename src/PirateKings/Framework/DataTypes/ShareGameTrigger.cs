/*
 * Share triggers; MenuButton, being zero, is the default.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum ShareGameTrigger
    {
        MenuButton,
        Attack,
        Steal,
        PromoPopup
    }
}
