using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups
{
    /// <summary>
    /// A powerup the player owns: its type, the name, description and premium item from the
    /// server, and whether it is active.
    /// </summary>
    public abstract class PowerupBase
    {
        protected PowerupBase(PowerupServerData data)
        {
            Name = data.PowerupName;
            Description = data.Description;
            PremiumItemId = data.PremiumItemId;
        }

        public event Action Activated;

        public PowerupType Type { get; protected set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string PremiumItemId { get; private set; }

        public bool IsActive { get; set; }

        public virtual void Activate(bool notifyGameAboutActivation)
        {
            IsActive = true;

            if (notifyGameAboutActivation)
            {
                Activated.SafeInvoke();
            }
        }
    }
}
