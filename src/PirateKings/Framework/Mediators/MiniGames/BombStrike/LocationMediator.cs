/*
 * Places a Bomb Strike location along an Animator float parameter. Moveable locations are set to a
 * position taken from the fraction of their timer already elapsed, and when that timer ends they
 * slide out frame by frame in a coroutine. Non-moveable locations skip positioning and only show
 * prizes. The timer passed at initialization is held so it can be disposed after the exit move or
 * when the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Services.MiniGame.BombStrike;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services.Timers;
using RSG;
using strange.extensions.mediation.impl;
using MideRel;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace PirateKings.Framework.Mediators.MiniGames.BombStrike
{
    [RequireComponent(typeof(Animator))]
    public class LocationMediator : MonoBehaviour
    {
        #region Consts

        /// <summary>
        /// Name of the Animator float that sets the location's place along its path.
        /// </summary>
        private const string LOCATION_POSITION = "ObjectNormalizedPosition";
        /// <summary>
        /// The escape coroutine stops once the parameter reaches this value.
        /// </summary>
        private const float FINAL_POSITION = 1.5f;
        /// <summary>
        /// Parameter units per second during the escape; it replaces _speed when the escape starts.
        /// </summary>
        private const float ESCAPE_SPEED = 0.05f;
        
        #endregion

        [SerializeField]
        private BombStrikeLocationType _type;
        
        public BombStrikeLocationType Type
        {
            get { return _type; }
        }
        
        [SerializeField]
        private GameObject _itemContainer;

        public Transform ItemContainer
        {
            get { return _itemContainer.transform; }
        }
        
        [SerializeField]
        private BombStrikePrizeContainer _prizeContainer;

        #region Dependencies

        [SerializeField]
        private bool _isMoveableLocation;

        [SerializeField]
        private float _speed;
        
        private Animator _animator;
        private ITimerObject _timerObject;
        #endregion

        #region Data Members

        private float _currentPosition;
        #endregion

        #region Unity

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        #endregion

        #region Public Methods

        public IPromise InitializeLocation(int remainingTime, int totalTimeSeconds, ITimerObject timer = null)
        {
            // Non-moveable locations need no positioning, so callers get an already-resolved
            // promise.
            if (!_isMoveableLocation)
            {
                return Promise.Resolved();
            }

            return SetMovableLocationPosition(remainingTime, totalTimeSeconds, timer);
        }

        private IPromise SetMovableLocationPosition(int remainingTime, int totalTimeSeconds, ITimerObject timer)
        {
            // The elapsed fraction is snapped to 0, 0.5 or 1. For example, 80 of 120 seconds left
            // gives 0.333, doubled to 0.667, rounded to 1, and halved to 0.5.
            var location = 1 - (remainingTime / (float)totalTimeSeconds);
            var rndedLocationToFirstOrSecondPart = Mathf.Round(location * 2f) / 2f;
            _animator.TrySetFloat(LOCATION_POSITION, rndedLocationToFirstOrSecondPart);
            SubscribeToTimer(timer);

            // Waiting one frame lets the Animator apply the new parameter before callers continue.
            return JellyServiceLocator.CoroutineService.WaitForFramesAmount(1);
        }

        private void SubscribeToTimer(ITimerObject timer)
        {
            if (timer == null)
            {
                return;
            }

            _timerObject = timer;
            // Removing before adding prevents a double subscription if initialization runs again
            // with the same timer.
            _timerObject.Ended -= OnTimerEnded;
            _timerObject.Ended += OnTimerEnded;
        }

        public void SetPrizes(List<BombStrikePrizeData> prizes, Vector3 position)
        {
            if (_isMoveableLocation)
            {
                // For moveable locations, the prize container is moved to the given position,
                // flattened to y = 0.
                position.y = 0f;
                _prizeContainer.gameObject.transform.position = position;
            }

            _prizeContainer.ShowPrizes(prizes);
        }
        #endregion

        #region Private Methods

        private void OnTimerEnded()
        {
            StartCoroutine(MoveToExitPoint());
        }

        private void DisposeTimer()
        {
            _timerObject.Ended -= OnTimerEnded;
            _timerObject.Dispose();
        }
        
        private void OnDestroy()
        {
            // Disposes the timer without detaching OnTimerEnded.
            if (_timerObject != null)
            {
                _timerObject.Dispose();
            }
        }

        #endregion

        #region Escape flow

        private IEnumerator MoveToExitPoint()
        {
            // The escape starts from the current parameter value. From 1.0 at 0.05 per second, it
            // takes about 10 seconds to reach 1.5.
            _currentPosition = _animator.GetFloat(LOCATION_POSITION);
            _speed = ESCAPE_SPEED;
        
            while (_currentPosition < FINAL_POSITION)
            {
                _animator.TrySetFloat(LOCATION_POSITION, _currentPosition);

                yield return null;
			
                _currentPosition += _speed * Time.deltaTime;
            }
            
            // Runs once the location has moved past the final position.
            DisposeTimer();
        }

        #endregion
    }
}
