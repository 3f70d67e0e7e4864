/*
 * Holds at most one powerup per type and keeps them in step with the server. Every valid powerups
 * reply seen on the client's response event replaces each type's entry. A once-per-second tick
 * stops timed powerups whose time has run out. PowerupActivated and PowerupStopped fire by type,
 * and only when a powerup's active state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Web_Service;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Framework.Services;
using RSG;

namespace PirateKings.Assets.Scripts.Managers
{
    /// <summary>
    /// The player's powerups, shared by every context: loaded from the server once, replaced by
    /// each powerups reply, and stopped when their time runs out. Activations and stops are told
    /// by type.
    /// </summary>
    public class PowerupDataManager
    {
        /// <summary>
        /// One entry per type. A type the last reply left empty has no entry, and Get returns null
        /// for it.
        /// </summary>
        private readonly Dictionary<PowerupType, PowerupBase> _powerups = new Dictionary<PowerupType, PowerupBase>();
        /// <summary>
        /// Shared promise for the load; every caller before it settles gets the same one.
        /// </summary>
        private Promise _loaded;

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        public event Action<PowerupType> PowerupActivated;
        public event Action<PowerupType> PowerupStopped;

        public bool IsInitialized { get; private set; }

        public IEnumerable<PowerupBase> Powerups
        {
            get { return _powerups.Values; }
        }

        [PostConstruct]
        public void ListenToServerResponses()
        {
            CkmClient.OnServerResponse += OnServerResponse;
            CoroutineService.EachSecond += OnEachSecond;
        }

        /// <summary>
        /// Sends the request once; a failed load is tried again on the next call.
        /// </summary>
        public IPromise Load()
        {
            if (_loaded == null)
            {
                _loaded = new Promise();
                // Captured locally because a failure clears _loaded, and the callback must still
                // settle the promise its callers hold.
                Promise loading = _loaded;
                CkmClient.GetPowerupsData(response =>
                {
                    if (response.IsValid)
                    {
                        loading.Resolve();
                        return;
                    }

                    // Cleared before rejecting, so a listener that calls Load on rejection starts
                    // a fresh request.
                    _loaded = null;
                    loading.Reject(new Exception("Powerups data was not loaded: " + response.ErrorCode));
                });
            }

            return _loaded;
        }

        public void Refresh()
        {
            // Passes no callback; the stored powerups change only when a reply reaches
            // OnServerResponse.
            CkmClient.GetPowerupsData(null);
        }

        public PowerupBase Get(PowerupType type)
        {
            PowerupBase powerup;
            return _powerups.TryGetValue(type, out powerup) ? powerup : null;
        }

        public IPromise Activate(PowerupBase powerup)
        {
            // Overwrites any entry of the type and raises PowerupActivated even if it was already
            // active.
            _powerups[powerup.Type] = powerup;
            powerup.Activate(true);
            PowerupActivated.SafeInvoke(powerup.Type);
            return Promise.Resolved();
        }

        private void OnServerResponse(BaseServerResponse response)
        {
            var powerupsData = response as PowerupsDataResponse;
            if (powerupsData == null || !powerupsData.IsValid)
            {
                return;
            }

            Replace(PowerupType.CashMultiplier, powerupsData.CashMultiplier == null ? null : new CashMultiplierPowerup(powerupsData.CashMultiplier));
            Replace(PowerupType.MinersSpeed, powerupsData.MinersSpeed == null ? null : new MinersSpeedPowerup(powerupsData.MinersSpeed));
            Replace(PowerupType.SpinCap, powerupsData.SpinCap == null ? null : new SpinCapPowerup(powerupsData.SpinCap));
            Replace(PowerupType.SpinRegeneration, powerupsData.SpinRegeneration == null ? null : new SpinRegenerationPowerup(powerupsData.SpinRegeneration));
            Replace(PowerupType.DoubleHit, powerupsData.DoubleHit == null ? null : new DoubleHitPowerup(powerupsData.DoubleHit));
            // Set by the first valid powerups reply, not by Load.
            IsInitialized = true;
        }

        private void Replace(PowerupType type, PowerupBase powerup)
        {
            // Cases by old and new state. Active old with an inactive new: the new one is stored
            // and PowerupStopped fires. Active over active: stored silently. Active new over
            // inactive old: goes through Activate. Null new: removes the type and fires a stop
            // only if the old one was active.
            PowerupBase previous = Get(type);
            bool wasActive = previous != null && previous.IsActive;
            _powerups.Remove(type);

            if (powerup == null)
            {
                StopIfWasActive(type, wasActive);
                return;
            }

            _powerups[type] = powerup;
            if (powerup.IsActive && !wasActive)
            {
                Activate(powerup);
            }
            else if (!powerup.IsActive)
            {
                StopIfWasActive(type, wasActive);
            }
        }

        private void OnEachSecond()
        {
            // DoubleHit is left out of the expiry check. The list is built before anything
            // changes, since a stop listener that calls Activate would otherwise alter the
            // dictionary while it is being enumerated.
            List<TimedPowerup> ended = _powerups.Values.OfType<TimedPowerup>()
                .Where(p => p.IsActive && p.Type != PowerupType.DoubleHit && p.RemainingSeconds <= 0)
                .ToList();

            foreach (TimedPowerup powerup in ended)
            {
                powerup.IsActive = false;
                StopIfWasActive(powerup.Type, true);
            }
        }

        private void StopIfWasActive(PowerupType type, bool wasActive)
        {
            if (!wasActive)
            {
                return;
            }

            // A MinersSpeed stop also updates the completed islands' cash rate before listeners
            // hear of it.
            if (type == PowerupType.MinersSpeed)
            {
                CompletedIslandsDataManager.UpdateCashRate();
            }

            PowerupStopped.SafeInvoke(type);
        }
    }
}
