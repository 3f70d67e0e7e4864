namespace PirateKings.Assets.Scripts.Framework.Views.CashBar
{
    /// <summary>
    /// How the cash bar's store button looks: plain, or marked while the store has a sale.
    /// </summary>
    public enum TopBarStoreButtonState
    {
        Regular,
        Sale
    }
}
