using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.ScriptableObjectTypes.MiniGames.BombStrike
{
    /// <summary>
    /// The prize chest prefabs; each chest names the prize type it shows.
    /// </summary>
    public class BombStrikePrizePrefabs : ScriptableObject
    {
        [SerializeField]
        private BombStrikePrizeChestView[] _prizeChests;

        /// <summary>
        /// The first chest of the type, or null when none has it.
        /// </summary>
        public BombStrikePrizeChestView GetPrizesPrefabByType(PrizeType prizeType)
        {
            foreach (var prizeChest in _prizeChests)
            {
                if (prizeChest.PrizeType == prizeType)
                {
                    return prizeChest;
                }
            }

            return null;
        }
    }
}
