using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using UnityEngine;

namespace PirateKings.Framework.ScriptableObjectTypes.MiniGames.BombStrike
{
    /// <summary>
    /// The damageable item prefabs of the bomb strike map; each prefab's view names its item type.
    /// </summary>
    public class BombStrikeDamageableItemPrefabs : ScriptableObject
    {
        [SerializeField]
        private DamageableItemView[] _damageableItems;

        /// <summary>
        /// The first prefab of the type, or null when none has it.
        /// </summary>
        public Object GetDamageableItemByType(BombStrikeItemType itemType)
        {
            foreach (var damageableItem in _damageableItems)
            {
                if (damageableItem.Type == itemType)
                {
                    return damageableItem.gameObject;
                }
            }

            return null;
        }
    }
}
