namespace PirateKings
{
    /// <summary>
    /// What led to a purchase, as analytics reports it.
    /// </summary>
    public enum PurchaseTriggerType
    {
        Login,
        PremiumStore,
        PromoPopup,
        Powerups,
        Collections
    }
}
