namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One valuable of a gift and how much of it the gift gives.
    /// </summary>
    public class ValuablesAmountData
    {
        public GiftValuableType Valuable;
        public int Amount;
    }
}
