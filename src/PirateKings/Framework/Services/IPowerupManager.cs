/*
 * Tracks powerups by PowerupType, with activation and stop events. GetPowerUpByType returns a
 * promise, while GetPowerupImmediate returns at once, typed as the requested PowerupBase subtype.
 * ActivatePowerup is overloaded for the spin cap and spin regeneration powerups.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using RSG;

namespace PirateKings.Framework.Services
{
    public interface IPowerupManager
    {
        event Action<PowerupType> PowerupActivated;
        event Action<PowerupType> PowerupStopped;

        IPromise<PowerupBase> GetPowerUpByType(PowerupType type);

        T GetPowerupImmediate<T>(PowerupType powerupType) where T : PowerupBase;

        bool IsPowerupActive(PowerupType powerupType);

        bool IsPowerupExists(PowerupType type);

        IPromise ActivatePowerup(SpinCapPowerup spinCapPowerup);

        IPromise ActivatePowerup(SpinRegenerationPowerup spinRegenerationPowerup);

        IPromise<List<PowerupBase>> GetActivePowerupsAsList();

        bool IsInitialized { get; }
    }
}
