/*
 * Represents one bomb-strike target item: its built and destroyed looks, a set of paired bomb-hit
 * locations and smoke columns, a hit effect, a health-bar anchor and a click event.
 * InitDamageableItem copies the pairs into a list of unused ones. Smoke columns are then lit
 * either in a random batch or after a bomb location is picked, and each lit pair is removed from
 * that list. The destroyed state is reached either through a sink animation, resolved by
 * OnItemSinkAnimationEnded, or by swapping the built and destroyed objects directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget
{
    public class BsTargetItemView : View
    {
        private const string SINK_TRIGGER = "Sink";

        public event Action ItemClicked;

        [SerializeField]
        private BsTargetItemType _itemType;

        [SerializeField]
        private SmokeFXAndBombLocationPair[] _smokeFxAndBombLocation;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        [Tooltip("Item bomb fx")]
        private GameObject _bombHitFx;

        [SerializeField]
        [Tooltip("Contains the hierarchy of the items destroyed state")]
        private GameObject _destroyedItem;

        [SerializeField]
        [Tooltip("Contains the hierarchy of the items built state")]
        private GameObject _builtItem;

        [SerializeField]
        [Tooltip("Normalized health values (between 1 - 0), foreach one if health is below it a new smoke column will be turned on")]
        private float[] _smokeColumnHealthActivationPoints;

        [SerializeField]
        private Transform _healthBarPivotInWorldSpace;

        /// <summary>
        /// Pairs whose smoke is still off; created by InitDamageableItem, which must run before any
        /// method that reads or removes from this list.
        /// </summary>
        private List<SmokeFXAndBombLocationPair> _unusedSmokeFx;
        /// <summary>
        /// Index into _unusedSmokeFx chosen by GetBombHitLocationThatCorrespondsToSmokeColumn and
        /// used later by TurnOnSmokeColumnAfterBombStrike.
        /// </summary>
        private int _currentSmokeAndBombFxIndex;
        private Promise _itemDestroyedPromise;

        public BsTargetItemType Type => _itemType;
        public float[] SmokeColumnHealthActivationPoints => _smokeColumnHealthActivationPoints;

        public Vector3 GetHealthBarPivotInWorldSpace
        {
            get
            {
                // Without a pivot the error is logged and the world origin is returned instead of
                // throwing.
                if (_healthBarPivotInWorldSpace != null)
                {
                    return _healthBarPivotInWorldSpace.position;

                }

                Debugger.Log("Item has not pivot refrence", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                return Vector3.zero;
            }
        }

        public void InitDamageableItem()
        {
            var gotValidSmokeFxMarkings = CheckSmokeColumnActivationPointsValid();

            if (!gotValidSmokeFxMarkings)
            {
                Debugger.Log(
                    "SmokeColumnActivationPoints must have more values than _smokeFxAndBombLocation, also values must be between 1 - 0 and go from left to right large to small",
                    Debugger.LogLevelType.Error,
                    LogEntryCategory.None);
            }

            // The check result only decides whether to log; the list of unused pairs is built
            // either way.
            _unusedSmokeFx = _smokeFxAndBombLocation.ToList();
        }

        public void TurnOnMultipleSmokeColumnsFxOn(int numberOfSmokeColumnsToTurnOn)
        {
            // The request is capped at the total pair count, but pairs already lit still count
            // against it. For example, 3 pairs with 1 already lit and a request of 3 leave 2
            // unused, so an error is logged and none are lit.
            numberOfSmokeColumnsToTurnOn = Mathf.Min(numberOfSmokeColumnsToTurnOn, _smokeFxAndBombLocation.Length);

            var tooManySmokeColumnsToTurnOn = _unusedSmokeFx.Count < numberOfSmokeColumnsToTurnOn;
            if (tooManySmokeColumnsToTurnOn)
            {
                Debugger.Log("Cant turn on more smoke columns than exist", Debugger.LogLevelType.Error, LogEntryCategory.None);
                return;
            }

            for (var i = 0; i < numberOfSmokeColumnsToTurnOn; i++)
            {
                var lastIndex = _unusedSmokeFx.Count;
                // Integer Random.Range excludes its upper bound, so the index is always valid for
                // the current list, which shrinks by one each pass.
                var randomNumberUnusedSmoke = UnityEngine.Random.Range(0, lastIndex);
                TurnOnSmokeColumnFx(randomNumberUnusedSmoke);
            }
        }

        public void TurnOnSmokeColumnAfterBombStrike()
        {
            // Relies on GetBombHitLocationThatCorrespondsToSmokeColumn having stored the index
            // first. Lighting other columns in between shifts the list, so the stored index can
            // then point at a different pair or past the end.
            TurnOnSmokeColumnFx(_currentSmokeAndBombFxIndex);
        }

        private void TurnOnSmokeColumnFx(int smokeFxToTurnOnIndex)
        {
            // Removing the pair after activating it keeps that column from being chosen again;
            // TurnOffSmokeColumnFx does not put pairs back into the list.
            _unusedSmokeFx[smokeFxToTurnOnIndex].SmokeColumnFx.SetActive(true);
            _unusedSmokeFx.RemoveAt(smokeFxToTurnOnIndex);
        }

        public void TurnOffSmokeColumnFx()
        {
            // Walks the full serialized array, so it also reaches pairs already removed from the
            // unused list.
            foreach (var smokeFxAndBombLocationPairs in _smokeFxAndBombLocation)
            {
                smokeFxAndBombLocationPairs.SmokeColumnFx.SetActive(false);
            }
        }

        /// <summary>
        /// Gets a random location and marks the index to turn on the corresondoing smoke column
        /// This means that you have to call GetBombHitLocation before you turn on a given smoke column
        /// </summary>
        public Transform GetBombHitLocationThatCorrespondsToSmokeColumn()
        {
            var unusedSmokeFxCount = _unusedSmokeFx.Count;
            // The list must not be empty: with a count of 0 the index is 0 and reading that entry
            // fails.
            var randomNumberUnusedSmoke = UnityEngine.Random.Range(0, unusedSmokeFxCount);
            _currentSmokeAndBombFxIndex = randomNumberUnusedSmoke;
            return _unusedSmokeFx[randomNumberUnusedSmoke].BombStrikeLocation.transform;
        }

        /// <summary>
        /// Gets a random bomb hit location that is not tied to a specific smoke column index
        /// </summary>
        public Transform GetRandomBombHitLocation()
        {
            // Draws from the whole array, including pairs whose smoke is already lit, and leaves
            // the stored index untouched.
            var randomIndex = UnityEngine.Random.Range(0, _smokeFxAndBombLocation.Length);
            return _smokeFxAndBombLocation[randomIndex].BombStrikeLocation.transform;
        }

        public IPromise SetItemToDestroyedState(bool shouldAnimate)
        {
            _itemDestroyedPromise = new Promise();

            // A missing animator or shouldAnimate set to false both take the direct path. On the
            // animator path, the built and destroyed objects are not switched here, and the
            // promise waits for OnItemSinkAnimationEnded unless the trigger cannot be set.
            if (_animator != null && shouldAnimate)
            {
                var wasAbleToPlayHideAnimation = _animator.TrySetTrigger(SINK_TRIGGER);

                if (!wasAbleToPlayHideAnimation)
                {
                    _itemDestroyedPromise.Resolve();
                }
            }
            else
            {
                _destroyedItem.SetActive(true);
                _builtItem.SetActive(false);
                _itemDestroyedPromise.Resolve();
            }

            return _itemDestroyedPromise;
        }

        public void OnItemSinkAnimationEnded()
        {
            _itemDestroyedPromise.Resolve();
        }

        public void PlayItemHitFx()
        {
            if (_bombHitFx == null)
            {
                return;
            }
            // Turning the object off and then on re-runs its enable behaviour, so a repeat hit
            // restarts an effect that is still active.
            _bombHitFx.SetActive(false);
            _bombHitFx.SetActive(true);
        }

        public void OnItemClicked()
        {
            ItemClicked.SafeInvoke();
        }

        /// <summary>
        /// Checks the health points against the smoke fx: the list must not be empty and must not have more values than smoke fx
        /// </summary>
        private bool CheckSmokeColumnActivationPointsValid()
        {
            var listIsValidCheck = _smokeColumnHealthActivationPoints != null
                                   && _smokeColumnHealthActivationPoints.Length > 0
                                   && _smokeColumnHealthActivationPoints.Length <= _smokeFxAndBombLocation.Length;

            if (listIsValidCheck)
            {
                for (var i = 0; i < _smokeColumnHealthActivationPoints.Length; i++)
                {
                    var currentValue = _smokeColumnHealthActivationPoints[i];
                    var previous = Mathf.Max(i - 1, 0);
                    listIsValidCheck =  currentValue < 0
                                       || currentValue > 1
                                       || currentValue <= _smokeColumnHealthActivationPoints[previous];

                    if (!listIsValidCheck)
                    {
                        break;
                    }
                }
            }

            return listIsValidCheck;
        }

        /// <summary>
        /// Serialized pair tying a bomb-hit point to the smoke column it lights, so one index picks
        /// both.
        /// </summary>
        [Serializable]
        private class SmokeFXAndBombLocationPair
        {
            [SerializeField]
            public GameObject BombStrikeLocation;

            [SerializeField]
            public GameObject SmokeColumnFx;
        }
    }
}
