/*
 * Share events, with PromoPopupClick pinned at zero and the rest following implicitly up to 5.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum ShareGameEvent
    {
        PromoPopupClick = 0,
        MainMenuClick,
        AttackDamage,
        AttackDestroy,
        AttackShield,
        Steal
    }
}
