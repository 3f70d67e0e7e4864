namespace PirateKings.Assets.Scripts.GUI.IslandShop
{
    /// <summary>
    /// The island shop's sales, shared by the gameplay context.
    /// </summary>
    public class IslandShopSaleManager
    {
    }
}
