namespace PirateKings.Managers.Analytics
{
    public enum GiftOpenTriggerType
    {
        None,
        NavButtonGift
    }
}
