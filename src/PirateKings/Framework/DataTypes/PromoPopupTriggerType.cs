/*
 * What opened a promo popup; Intro is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum PromoPopupTriggerType
    {
        Intro,
        NavButton
    }
}
