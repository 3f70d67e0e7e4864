/*
 * Drives the boss ship's animator during mission bomb strikes. It plays per-part damage states,
 * using a trigger name from a scriptable object plus a Hit or Break suffix, and a final sinking
 * animation. Damage and sinking each keep their own promise, and a call made while that promise is
 * still pending logs an error and returns the same promise. The sink promise is resolved by
 * OnFinalDestructionAnimationComplete, or at once when the trigger cannot be set. The damage
 * promise is resolved within the same call that sets its trigger.
 */
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.ScriptableObjectTypes.Missions.BombStrikeMissionTarget.Boss;
using PirateKings.Utils;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget
{
    public class BsTargetBossView : MonoBehaviour
    {
        private const string BOSS_TARGET_ITEM_HIT_TRIGGER_SUFFIX = "Hit";

        private const string BOSS_TARGET_ITEM_DESTROYED_TRIGGER_SUFFIX = "Break";

        private const string BOSS_TARGET_ITEM_IMMEDIATE_BOOLEAN_NAME = "Immediate";

        private const string BOSS_TARGET_FINAL_DESTRUCTION_TRIGGER_NAME = "FinalDestruction";

        [SerializeField]
        private Animator _bossShipAnimator;

        /// <summary>
        /// Maps a placement or location id to a base trigger name; a null or empty result means the
        /// id has no animation and is reported as an error.
        /// </summary>
        [SerializeField]
        private MissionBossItemTriggerNames _bossItemBaseTriggerNames;

        private Promise _bossDamageAnimationPromise;

        private Promise _bossFinalDestructionAnimationPromise;

        public IPromise PlayBossShipSinkAnimation()
        {
            if (_bossFinalDestructionAnimationPromise.IsPending())
            {
                UnityEngine.Debug.LogError("Mission Boss Target View - Animate state was called before previous animation was complete - this should not happen");
                return _bossFinalDestructionAnimationPromise;
            }

            _bossFinalDestructionAnimationPromise = new Promise();

            if (!_bossShipAnimator.TrySetTrigger(BOSS_TARGET_FINAL_DESTRUCTION_TRIGGER_NAME))
            {
                _bossFinalDestructionAnimationPromise.SafeResolve();
            }
            
            return _bossFinalDestructionAnimationPromise;
        }

        public IPromise PlayDamageBossPart(int locationId, float normalizedItemHealth)
        {
            if (_bossDamageAnimationPromise.IsPending())
            {
                UnityEngine.Debug.LogError("Mission Boss Target View - Animate state was called before previous animation was complete - this should not happen");
                return _bossDamageAnimationPromise;
            }
            // Exactly full health means there is no damage to show, so an already resolved promise
            // is returned and no trigger is set.
            if (normalizedItemHealth.Equals(1))
            {
                return Promise.Resolved();
            }
            _bossDamageAnimationPromise = new Promise();
            SetPartState(locationId, normalizedItemHealth);

            // Resolving right after setting the trigger means the returned promise completes
            // without waiting for the part's clip.
            OnAnimationComplete();
            
            return _bossDamageAnimationPromise;
        }

        /// <summary>
        /// Construct should be built looking like the item is damaged
        /// We have to do it this way because the boss ship does not
        /// have the item target view. Which allows us to setup
        /// bomb hit fx and bomb HIT locations
        /// </summary>
        public void SetDamageBossPartImmediate(int placementId, float normalizedItemHealth)
        {
            var baseTriggerName = _bossItemBaseTriggerNames.GetTriggerForPlacementId(placementId);
            // Health of 1 or more is rejected here with >=, while PlayDamageBossPart skips only on
            // exact equality with 1.
            var isInvalidTrigger = string.IsNullOrEmpty(baseTriggerName) || normalizedItemHealth >= 1;

            if (isInvalidTrigger)
            {
                return;
            }
            
            SetPartState(placementId, normalizedItemHealth, true);
        }

        private void SetPartState(int bossPart, float normalizedItemHealth, bool setImmediate = false)
        {
            var baseTriggerName = _bossItemBaseTriggerNames.GetTriggerForPlacementId(bossPart);

            if (!string.IsNullOrEmpty(baseTriggerName))
            {
                // Health at or below 0 selects the Break suffix and anything else selects Hit; for
                // example, base name X with health 0.4 gives the trigger XHit.
                var bossItemTrigger = normalizedItemHealth <= 0
                    ? BOSS_TARGET_ITEM_DESTROYED_TRIGGER_SUFFIX
                    : BOSS_TARGET_ITEM_HIT_TRIGGER_SUFFIX;
                
                // The Immediate bool is written before the trigger on every call, so a normal hit
                // sets it back to false after an immediate setup.
                _bossShipAnimator.TrySetBool(BOSS_TARGET_ITEM_IMMEDIATE_BOOLEAN_NAME, setImmediate);
                _bossShipAnimator.TrySetTrigger(baseTriggerName + bossItemTrigger);   
            }
            else
            {
                Debugger.Log(
                    "Mission Boss Target View - Error retrieving boss item base trigger name. Check attached Scriptable Object",
                    Debugger.LogLevelType.Error,
                    LogEntryCategory.Missions);
            }

        }
        
        public void OnAnimationComplete()
        {
            _bossDamageAnimationPromise.SafeResolve();
        }

        /// <summary>
        /// This is called externally from an animation event
        /// </summary>
        public void OnFinalDestructionAnimationComplete()
        {
            _bossFinalDestructionAnimationPromise.SafeResolve();
        }
    }
}
