using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups
{
    /// <summary>
    /// Each powerup's icon, from the sprites set on the main scene; the first entry of a type wins
    /// and a type with none has no icon.
    /// </summary>
    public class PowerupIconsData
    {
        private readonly Dictionary<PowerupType, Sprite> _icons = new Dictionary<PowerupType, Sprite>();

        public PowerupIconsData(PowerupTypeToSprite[] spritesConfig)
        {
            foreach (PowerupTypeToSprite entry in spritesConfig)
            {
                if (!_icons.ContainsKey(entry.Type))
                {
                    _icons.Add(entry.Type, entry.Sprite);
                }
            }
        }

        public Sprite GetIcon(PowerupType type)
        {
            Sprite icon;
            return _icons.TryGetValue(type, out icon) ? icon : null;
        }
    }
}
