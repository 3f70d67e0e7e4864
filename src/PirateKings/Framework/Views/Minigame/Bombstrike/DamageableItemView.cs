/*
 * Controls one bomb-strike target: its built and destroyed hierarchies, its hit and regenerate
 * effects, a sink animation, and smoke columns tied to bomb landing points. InitDamageableItem
 * must run first; it checks the health activation points and copies the location/smoke pairs into
 * a pool of unused pairs. Smoke is lit either in bulk at start or after a strike. In the strike
 * case, GetBombStrikeLocationThatCorespondsToSmokeColumn picks a pair from the pool, and
 * TurnOnSmokeColumnAfterBombStrike later lights that same pair and removes it. State changes that
 * wait on an animation return promises, resolved at once or by OnItemSinkAnimationEnded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Utils;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Views.Minigame.Bombstrike
{
    public class DamageableItemView : View
    {
        private const string SINK_TRIGGER = "Sink";

        /// <summary>
        /// Pairs a bomb landing point with the smoke column that is lit after a strike there.
        /// </summary>
        [Serializable]
        private class SmokeFXAndBombLocationPair
        {
            [SerializeField]
            public GameObject BombStrikeLocation;

            [SerializeField]
            public GameObject SmokeColumnFx;
        }

        [SerializeField]
        private Transform             _healthBarPivotInWorldSpace;
        [SerializeField]
        private BombStrikeItemType    _itemType;
        [SerializeField]
        private SmokeFXAndBombLocationPair[] _smokeFxAndBombLocation;
        [SerializeField]
        [Tooltip("Normalized health values (between 1 - 0), foreach one if health is below it a new smoke column will be turned on")]
        float[] _smokeColumnHealthActivationPoints;

        [SerializeField]
        [Tooltip("Item regenerate fx")]
        private GameObject            _regenerateFx;
        [SerializeField]
        [Tooltip("Item bomb fx")]
        private GameObject            _bombHitFx;
        [SerializeField]
        [Tooltip("Contains the hierarchy of the items destroyed state")]
        private GameObject            _destroyedItem;
        [SerializeField]
        [Tooltip("Contains the hierarchy of the items built state")]
        private GameObject            _builtItem;

        /// <summary>
        /// Holds the pairs whose smoke is still off. Lit pairs are removed from it.
        /// TurnOffSmokeColumnFx does not put them back; only InitDamageableItem refills it.
        /// </summary>
        private List<SmokeFXAndBombLocationPair> _unusedSmokeFx;
        /// <summary>
        /// This is an index into _unusedSmokeFx, not into the array, so it stays valid only until
        /// another pair is removed from the pool.
        /// </summary>
        private int _currentSmokeAndBombFxIndex = 0;
        private Promise        _itemDestroyedPromise;
        private Animator       _animator;
        /// <summary>
        /// The Animator is looked up on first use and then cached.
        /// </summary>
        private Animator       ItemAnimator => _animator != null ? _animator : (_animator = GetComponent<Animator>());

        public event Action ButtonPressed;

        public BombStrikeItemType Type => _itemType;
        public float[]            SmokeColumnHealthActivationPoints => _smokeColumnHealthActivationPoints;

        public void InitDamageableItem()
        {
            // Invalid points only log an error, and initialisation continues.
            bool areSmockPointsValid = CheckSmokeColumnActivationPointsValid();
            if (!areSmockPointsValid)
            {
                Debugger.Log($"SmokeColoumnActivationPoints must have more values then _smokeFxAndBombLocation, also values must be between 1 - 0 and go from left to right large to small", Debugger.LogLevelType.Error, LogEntryCategory.None);
            }
            
            _unusedSmokeFx = _smokeFxAndBombLocation.ToList();
        }
        public void TurnOnMutlipulSmokeColumnsFxOnInit(int numberOfSmokeColumnsToTurnOn)
        {
            // For example, asking for 5 columns with 3 pairs clamps the count to 3. If only 2
            // pairs are still unused, the check below logs an error and lights none.
            numberOfSmokeColumnsToTurnOn = Mathf.Min(numberOfSmokeColumnsToTurnOn, _smokeFxAndBombLocation.Length);
            if (_unusedSmokeFx.Count < numberOfSmokeColumnsToTurnOn)
            {
                Debugger.Log($"Cant turn on more smoke columns then exist", Debugger.LogLevelType.Error, LogEntryCategory.None);
                return;
            }
            
            for (int i = 0; i < numberOfSmokeColumnsToTurnOn; i++)
            {
                // Random.Range with ints excludes the maximum. Each lit pair also leaves the pool,
                // so no pair is picked twice.
                int smokeFxToTurnOnIndex = UnityEngine.Random.Range(0, _unusedSmokeFx.Count);
                TurnOnSmokeColumnFx(smokeFxToTurnOnIndex);
            }
        }
        public void TurnOnSmokeColumnAfterBombStrike()
        {
            TurnOnSmokeColumnFx(_currentSmokeAndBombFxIndex);
        }
        private void TurnOnSmokeColumnFx(int smokeFxToTurnOnIndex)
        {
            _unusedSmokeFx[smokeFxToTurnOnIndex].SmokeColumnFx.SetActive(true);
            _unusedSmokeFx.RemoveAt(smokeFxToTurnOnIndex);
        }
        public void TurnOffSmokeColumnFx()
        {
            foreach (var smokeFxAndBombLocationPair in _smokeFxAndBombLocation)
            {
                smokeFxAndBombLocationPair.SmokeColumnFx.SetActive(false);
            }
        }
        public Transform GetBombStrikeLocationThatCorespondsToSmokeColumn()
        {
            // Requires a non-empty pool: with no pairs unused, Range(0, 0) yields 0 and the list
            // access throws.
            int smokeFxToTurnOnIndex = UnityEngine.Random.Range(0, _unusedSmokeFx.Count);

            _currentSmokeAndBombFxIndex = smokeFxToTurnOnIndex;

            return _unusedSmokeFx[smokeFxToTurnOnIndex].BombStrikeLocation.transform;
        }
        public Transform GetRandomBombStrikeLocation()
        {
            // Draws from every pair, including those whose smoke is already lit.
            int randomLocationIndex = UnityEngine.Random.Range(0, _smokeFxAndBombLocation.Length);

            return _smokeFxAndBombLocation[randomLocationIndex].BombStrikeLocation.transform;
        }
        public Transform GetHealthBarPivotInWorldSpace()
        {
            if (_healthBarPivotInWorldSpace != null)
                return _healthBarPivotInWorldSpace;

            // Falls back to the item's own transform after logging the error.
            Debugger.Log("Item has not pivot reference", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            return transform;
        }
        
        public IPromise SetItemToDestroyedState()
        {
            _destroyedItem.SetActive(true);
            _builtItem.SetActive(false);
            
            // The swap is instant, so the returned promise is already resolved.
            return Promise.Resolved();   
        }
        public IPromise SetItemToSinkingState()
        {
            _itemDestroyedPromise = new Promise();
            
            // When the Sink trigger cannot be set, the promise is resolved at once instead of
            // waiting for OnItemSinkAnimationEnded.
            if (!ItemAnimator.TrySetTrigger(SINK_TRIGGER))
            {
                _itemDestroyedPromise.SafeResolve();
            }
            
            return _itemDestroyedPromise;
        }
        public void OnItemSinkAnimationEnded()
        {
            // Uses Resolve rather than SafeResolve, so it relies on a pending promise created by
            // SetItemToSinkingState.
            _itemDestroyedPromise.Resolve();
        }

        public void PlayItemRegenerateFx()
        {
            if (_regenerateFx == null)
                return;
            
            // Turning the effect off before turning it on restarts it, even if it is already
            // active.
            _regenerateFx.SetActive(false);
            _regenerateFx.SetActive(true);
        }
        public void TurnOffItemRegenerateFx()
        {
            if (_regenerateFx == null)
                return;
            
            _regenerateFx.SetActive(false);
        }
        
        public void HideDamageableItem()
        {
            // Only the built hierarchy is toggled; the destroyed hierarchy keeps its state.
            _builtItem.gameObject.SetActive(false);
        }
        public void ShowDamageableItem()
        {
            _builtItem.gameObject.SetActive(true);
        }
        public void PlayItemHitFx()
        {
            if (_bombHitFx == null)
                return;
            
            _bombHitFx.SetActive(false);
            _bombHitFx.SetActive(true);
        }
        public void OnItemClicked()
        {
            ButtonPressed.SafeInvoke();
        }

        private bool CheckSmokeColumnActivationPointsValid()
        {
            // To be valid, the array must be non-null, non-empty and no longer than the pairs
            // array. Each value must also lie in [0, 1] and not exceed the value before it. For
            // example, [1, 0.6, 0.3] passes, while [0.5, 0.7] fails at index 1.
            bool areSmockPointsValid = _smokeColumnHealthActivationPoints != null && _smokeColumnHealthActivationPoints.Length > 0 && _smokeColumnHealthActivationPoints.Length <= _smokeFxAndBombLocation.Length;

            if (areSmockPointsValid)
            {
                for (int i = 0; i < _smokeColumnHealthActivationPoints.Length; i++)
                {
                    var smokePoint = _smokeColumnHealthActivationPoints[i];
                    // Index 0 is compared with itself, so the first value only needs to be in
                    // range.
                    int previousPointIndex = Mathf.Max(i - 1, 0);
                    areSmockPointsValid = smokePoint >= 0 && smokePoint <= 1f && smokePoint <= _smokeColumnHealthActivationPoints[previousPointIndex];
                    if (!areSmockPointsValid)
                        break;
                }
            }
            
            return areSmockPointsValid;
        }
    }
}
