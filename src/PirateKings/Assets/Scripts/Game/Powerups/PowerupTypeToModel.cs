using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Game.Powerups
{
    /// <summary>
    /// The bottle model that flies to the wheel when a powerup of this type is bought.
    /// </summary>
    [Serializable]
    public class PowerupTypeToModel
    {
        public PowerupType Type;
        public GameObject Model;
    }
}
