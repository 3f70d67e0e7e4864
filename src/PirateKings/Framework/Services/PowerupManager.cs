/*
 * Passes every call to the injected PowerupDataManager. The events subscribe and unsubscribe
 * handlers directly on it. The promise queries wait on its Load each time before reading. The
 * immediate queries read whatever is loaded now, so before loading ends they can answer null or
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Assets.Scripts.Managers;
using RSG;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// The powerups as a context sees them. The state is the shared PowerupDataManager's, so every
    /// context's manager answers alike; the first one made starts the load.
    /// </summary>
    public class PowerupManager : IPowerupManager
    {
        /// <summary>
        /// Must be injected before Initialize runs or any event is subscribed; every member uses
        /// it.
        /// </summary>
        [Inject]
        public PowerupDataManager DataManager { get; set; }

        public event Action<PowerupType> PowerupActivated
        {
            // The handler is stored on the data manager, so it stays subscribed after this object
            // is gone unless removed.
            add { DataManager.PowerupActivated += value; }
            remove { DataManager.PowerupActivated -= value; }
        }

        public event Action<PowerupType> PowerupStopped
        {
            add { DataManager.PowerupStopped += value; }
            remove { DataManager.PowerupStopped -= value; }
        }

        public bool IsInitialized
        {
            get { return DataManager.IsInitialized; }
        }

        [PostConstruct]
        public void Initialize()
        {
            DataManager.Load();
        }

        public IPromise<PowerupBase> GetPowerUpByType(PowerupType type)
        {
            // Calls Load each time and then resolves with Get's result, which is null for a type
            // that isn't there.
            return DataManager.Load().Then(() => Promise<PowerupBase>.Resolved(DataManager.Get(type)));
        }

        public T GetPowerupImmediate<T>(PowerupType powerupType) where T : PowerupBase
        {
            // Doesn't wait for loading; `as T` also gives null when the powerup is of another
            // type.
            return DataManager.Get(powerupType) as T;
        }

        public bool IsPowerupActive(PowerupType powerupType)
        {
            PowerupBase powerup = DataManager.Get(powerupType);
            return powerup != null && powerup.IsActive;
        }

        public bool IsPowerupExists(PowerupType type)
        {
            return DataManager.Get(type) != null;
        }

        public IPromise ActivatePowerup(SpinCapPowerup spinCapPowerup)
        {
            return DataManager.Activate(spinCapPowerup);
        }

        public IPromise ActivatePowerup(SpinRegenerationPowerup spinRegenerationPowerup)
        {
            return DataManager.Activate(spinRegenerationPowerup);
        }

        public IPromise<List<PowerupBase>> GetActivePowerupsAsList()
        {
            // The active filter runs only after Load resolves, so the list reflects the loaded
            // state at that moment.
            return DataManager.Load().Then(() => Promise<List<PowerupBase>>.Resolved(DataManager.Powerups.Where(p => p.IsActive).ToList()));
        }
    }
}
