using System.Collections.Generic;
using System.Linq;

namespace PirateKings.Assets.Scripts.Framework.Services.Billing
{
    /// <summary>
    /// The premium packages the server offers, by internal ID; a later update of an ID replaces
    /// the earlier item.
    /// </summary>
    public class PremiumItemsHandler
    {
        private readonly Dictionary<string, PremiumItem> _itemsByInternalId = new Dictionary<string, PremiumItem>();

        public IEnumerable<PremiumItem> Items
        {
            get { return _itemsByInternalId.Values; }
        }

        public void UpdateItems(IEnumerable<PremiumItem> items)
        {
            foreach (PremiumItem item in items.Where(i => i != null && !string.IsNullOrEmpty(i.ID)))
            {
                _itemsByInternalId[item.ID] = item;
            }
        }

        public PremiumItem GetByInternalId(string internalId)
        {
            PremiumItem item;
            return internalId != null && _itemsByInternalId.TryGetValue(internalId, out item) ? item : null;
        }
    }
}
