using PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget;
using UnityEngine;

namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    /// <summary>
    /// The item prefabs of the mission bomb strike maps; each prefab's view names its item type.
    /// </summary>
    public class BsMissionTargetItemPrefabs : ScriptableObject
    {
        [SerializeField]
        private BsTargetItemView[] _items;

        /// <summary>
        /// The first prefab of the type, or null when none has it.
        /// </summary>
        public Object GetItemByType(BsTargetItemType itemType)
        {
            foreach (var item in _items)
            {
                if (item.Type == itemType)
                {
                    return item.gameObject;
                }
            }

            return null;
        }
    }
}
