/*
 * Indexes a boss's parts by location id. It updates a part's health by id and reports the boss
 * destroyed when no part has health above zero. Parts are read and written through this shared
 * dictionary.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Missions.BombStrikeTarget
{
    /// <summary>
    /// The boss's parts keyed by their location id; the boss is destroyed when no part has health
    /// left.
    /// </summary>
    public class BsMissionTargetBossData
    {
        private readonly Dictionary<int, BossPartData> _bossParts = new Dictionary<int, BossPartData>();

        public BsMissionTargetBossData(BossPartData[] bossParts)
        {
            foreach (var bossPart in bossParts)
            {
                // When two parts share a location id, the later one replaces the earlier.
                _bossParts[bossPart.LocationId] = bossPart;
            }
        }

        public Dictionary<int, BossPartData> GetAllBossPartsData()
        {
            // Returns the live dictionary, so changes made by the caller affect this object.
            return _bossParts;
        }

        public BossPartData GetBossPartData(int locationId)
        {
            // An unknown location id makes the dictionary indexer throw KeyNotFoundException. The
            // update below behaves the same way.
            return _bossParts[locationId];
        }

        public void UpdateBossPartCurrentHealth(int locationId, int currentHealth)
        {
            _bossParts[locationId].UpdateCurrentHealth(currentHealth);
        }

        public bool IsBossDestroyed()
        {
            foreach (var bossPart in _bossParts.Values)
            {
                // Health of zero or less counts as destroyed. A boss with no parts is therefore
                // reported destroyed.
                if (bossPart.CurrentHealth > 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
