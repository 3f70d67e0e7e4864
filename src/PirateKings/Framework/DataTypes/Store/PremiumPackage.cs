using System.Collections.Generic;

namespace PirateKings.Framework.DataTypes.Store
{
    /// <summary>
    /// A package of premium items the server offers in one place of the store.
    /// </summary>
    public class PremiumPackage
    {
        public List<PremiumItem> Items;
    }
}
