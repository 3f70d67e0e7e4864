/*
 * Lists what opened a gift; None is the enum's default value.
 */
namespace PirateKings.Framework.Managers.Analytics
{
    public enum GiftOpenTriggerType
    {
        None,
        NavButtonGift
    }
}
