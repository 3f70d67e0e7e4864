/*
 * A serializable pair, editable in the inspector, linking a power-up type to its sprite.
 */
using System;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups
{
    [Serializable]
    public class PowerupTypeToSprite
    {
        public PowerupType Type;
        public Sprite Sprite;
    }
}
