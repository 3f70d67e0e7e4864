namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Types
{
    /// <summary>
    /// None is value 0, the default for an unset sale type.
    /// </summary>
    public enum TriggeredPremiumStoreSaleType
    {
        None,
        Upsale,
        OutOfStore,
        OutOfNativeStore
    }
}
