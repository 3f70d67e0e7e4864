/*
 * Plays the visual effects that go with powerups: a bottle flying from a store icon to the centre
 * of the screen, then a coloured particle burst on the wheel centre piece, and the lasting effects
 * while a powerup runs (centre piece state, spin bar cap texture, regeneration particles, cannon
 * indicator, multiplier text). A store purchase starts with PlayStorePowerupPurchasedFx. The
 * animation event bus then reports bottle states back: Prep starts the tween to the centre, which
 * fires the reached-centre callback and the animated start effects, and GoToWheel destroys the
 * bottle, fires the completion callback and plays the burst. The purchase state is kept in fields,
 * so only one bottle flight is tracked at a time. Powerup manager events, camera transitions and
 * wheel switches turn the lasting effects on and off; Awake subscribes and OnDestroy unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Framework.Signals.Gameplay.Wheel;
using PirateKings.Framework.Services;
using PirateKings.Assets.Scripts.Game.AnimationBehaviours.Powerups;
using PirateKings.Assets.Scripts.Game.Powerups;
using PirateKings.Assets.Scripts.UI;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Behaviours;
using Nortaria.Promises;
using Nortaria.TWeener;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Services
{
    public class PowerupFxManager : MonoBehaviour
    {
        #region constants

        /// <summary>
        /// If this trigger cannot be set, PlayFastMinersPurchaseAnimation fires its callback at
        /// once instead of waiting for the animation end event.
        /// </summary>
        private const string PLAY_PICK_AXE_ANIMATION_TRIGGER_NAME = "play_pick_axe_animation";
        /// <summary>
        /// Passed as the second argument to every SpinBar.SetNewTimeToPlay call here, with
        /// _spinsCapBarSpeed as the first.
        /// </summary>
        private const float SPINS_CAP_BAR_MOVEMENT_SPEED = 2f;
        private const int WHEEL_CAMPAIGN_MULTIPLIER = 2;
        
        /// <summary>
        /// Parent for the multiplier text spawned by PlayBonusCashReceived.
        /// </summary>
        [Header("Cash Multiplier")]
        [SerializeField]
        private Transform _fxUiCanvas;

        [SerializeField] private Animator _wheelCenterPieceAnimator;
        [SerializeField] private GameObject _cashMultiplierTextPrefab;
        [SerializeField] private GameObject _fasterSpinRegenerationParticles;
        /// <summary>
        /// PlayBottleBreak picks one of these by powerup type: yellow for CashMultiplier, magenta
        /// for SpinCap, orange for SpinRegeneration, black for DoubleHit; MinersSpeed gets no
        /// burst.
        /// </summary>
        [SerializeField] private ParticleSystem _magentaBottleBreakParticles;
        [SerializeField] private ParticleSystem _orangeBottleBreakParticles;
        [SerializeField] private ParticleSystem _yellowBottleBreakParticles;
        [SerializeField] private ParticleSystem _blackBottleBreakParticles;

        [Space(10)]
        [Header("Double Hit")]
        [SerializeField] private GameObject _doubleHitPowerupCannonIndicator;
        
        [Space(10)]
        [SerializeField]
        private PowerupTypeToModel[] _powerupTypeToModel;

        [SerializeField] private Camera FXCamera;
        [SerializeField] private Animator _pickAxeAnimationController;
        
        [Range(0.5f, 2f)]
        [SerializeField] private float _spinsCapBarSpeed = 1.5f;

        /// <summary>
        /// A type missing here makes the indexer in PlayStorePowerupPurchasedFx throw
        /// KeyNotFoundException.
        /// </summary>
        private IDictionary<PowerupType, GameObject> _modelsData;
        /// <summary>
        /// This field and the ones below hold the state of the current bottle flight; a second
        /// purchase started before the first finishes overwrites them.
        /// </summary>
        private GameObject _powerupModel;
        
        private Action _onFxComplete;
        private Action _onReachedCenter;
        private Vector3 _startPosition;
        /// <summary>
        /// Also the spawn point for the multiplier text; before any purchase it is still
        /// Vector3.zero.
        /// </summary>
        private Vector3 _centerScreenPos;
        private Action _pickAxeAnimationEndedCallback;
        private PowerupType _powerupType;

        #endregion constants

        [Inject] public WheelSpinEndSignal SpinEndSignal { get; set; }
        [Inject] public IPowerupManager PowerupManager { get; set; }

        /// <summary>
        /// Removing before adding keeps a single subscription even if this runs twice. It returns
        /// silently when there is no controller or no PickAxeAnimationEndedBehavior on it.
        /// </summary>
        private void SubscribeToPickAxeAnimationEvents()
        {
            if (_pickAxeAnimationController == null)
                return;

            PickAxeAnimationEndedBehavior pickAxeAnimationEndedBehavior =
                _pickAxeAnimationController.GetBehaviour<PickAxeAnimationEndedBehavior>();
            if (pickAxeAnimationEndedBehavior != null)
            {
                pickAxeAnimationEndedBehavior.PickAxeAnimationEnded -= OnPickAxeAnimationEnded;
                pickAxeAnimationEndedBehavior.PickAxeAnimationEnded += OnPickAxeAnimationEnded;
            }
        }

        private void UnsubscribeFromPickAxeAnimationEvents()
        {
            if(_pickAxeAnimationController == null)
                return;
            
            PickAxeAnimationEndedBehavior pickAxeAnimationEndedBehavior = _pickAxeAnimationController.GetBehaviour<PickAxeAnimationEndedBehavior>();
            if (pickAxeAnimationEndedBehavior != null)
            {
                pickAxeAnimationEndedBehavior.PickAxeAnimationEnded -= OnPickAxeAnimationEnded;
            }
        }

        /// <summary>
        /// Hides the regeneration particles when a transition leaves the wheel while the powerup is
        /// active; transitions from other states leave them as they are.
        /// </summary>
        private void OnCameraTransitionStart(TransitionManager.TransitionState startState,
            TransitionManager.TransitionState endState)
        {
            bool isSpinRegenerationActive = PowerupManager.IsPowerupActive(PowerupType.SpinRegeneration);
            var isSwitchingToSlot = isSpinRegenerationActive && startState == TransitionManager.TransitionState.Wheel;
            if (isSwitchingToSlot)
            {
                SetSpinRegenerationEffect(false);
            }
        }

        /// <summary>
        /// Counterpart of OnCameraTransitionStart: the particles come back only when the transition
        /// ends on the wheel and the powerup is still active.
        /// </summary>
        private void OnCameraTransitionEnd(TransitionManager.TransitionState endState)
        {
            var isSpinRegenerationActive = PowerupManager.IsPowerupActive(PowerupType.SpinRegeneration);
            bool isSwitchingToWheel = isSpinRegenerationActive && endState == TransitionManager.TransitionState.Wheel;
            if (isSwitchingToWheel)
            {
                SetSpinRegenerationEffect(true);
            }
        }
        
        /// <summary>
        /// The callback is cleared after it runs, so it fires once per
        /// PlayFastMinersPurchaseAnimation call and later animation ends do nothing.
        /// </summary>
        private void OnPickAxeAnimationEnded()
        {
            _pickAxeAnimationEndedCallback.SafeInvoke();
            _pickAxeAnimationEndedCallback = null;
        }

        /// <summary>
        /// States other than these two are ignored. On GoToWheel the model is destroyed before the
        /// completion callback runs, and the callback is cleared so it cannot fire twice.
        /// </summary>
        private void OnPowerupAnimationStateCompleted(PowerupBottleAnimationState state)
        {
            switch (state)
            {
                case PowerupBottleAnimationState.GoToWheel:
                    Destroy(_powerupModel);
                    _onFxComplete.SafeInvoke();
                    _onFxComplete = null;
                    StartCoroutine(PlayBottleBreak());
                    break;
                case PowerupBottleAnimationState.Prep:
                    TweenPowerupBottleToCenter();
                    break;
            }
        }

        /// <summary>
        /// Runs as a coroutine. It parents a fresh copy of the burst to the wheel centre piece,
        /// keeping the prefab's local offset because worldPositionStays is false, waits for the
        /// system's duration and then destroys it. A type with no burst ends at once.
        /// </summary>
        private IEnumerator PlayBottleBreak()
        {
            ParticleSystem particleSystemPrefab = null;

            switch (_powerupType)
            {
                case PowerupType.CashMultiplier:
                    particleSystemPrefab = _yellowBottleBreakParticles;
                    break;
                case PowerupType.SpinCap:
                    particleSystemPrefab = _magentaBottleBreakParticles;
                    break;
                case PowerupType.SpinRegeneration:
                    particleSystemPrefab = _orangeBottleBreakParticles;
                    break;
                case PowerupType.DoubleHit:
                    particleSystemPrefab = _blackBottleBreakParticles;
                    break;
            }

            if (particleSystemPrefab != null)
            {
                var particleSystemInstance = Instantiate(particleSystemPrefab);
                particleSystemInstance.transform.SetParent(_wheelCenterPieceAnimator.transform, false);
                particleSystemInstance.Play();
                yield return new WaitForSeconds(particleSystemInstance.duration);
                Destroy(particleSystemInstance.gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the lookup from scratch; duplicate types are skipped rather than throwing from
        /// Add.
        /// </summary>
        private void InitalizeModels()
        {
            _modelsData = new Dictionary<PowerupType, GameObject>();
            foreach (PowerupTypeToModel powerupTypeToModel in _powerupTypeToModel)
            {
                if (!_modelsData.ContainsKey(powerupTypeToModel.Type))
                {
                    _modelsData.Add(powerupTypeToModel.Type, powerupTypeToModel.Model);
                }
            }
        }

        /// <summary>
        /// Both PostConstruct methods use the injected properties, so they must run after
        /// injection.
        /// </summary>
        [PostConstruct]
        public void ListenToWheelSpinSignal()
        {
            SpinEndSignal.AddListener(OnWheelSpinEnd);
        }

        [PostConstruct]
        public void ListenToPowerupManager()
        {
            PowerupManager.PowerupActivated += OnPowerupActivated;
            PowerupManager.PowerupStopped += PlayPowerupStoppedFx;
        }

        /// <summary>
        /// Manager-driven activation uses the non-animated path: the effects switch straight to
        /// their active look.
        /// </summary>
        private void OnPowerupActivated(PowerupType powerupType)
        {
            PlayPowerupStartedFx(powerupType, false);
        }
        
        /// <summary>
        /// Only Cash segments qualify, and only while a CashMultiplierPowerup exists and reports
        /// IsActive.
        /// </summary>
        private void OnWheelSpinEnd(WheelSegmentEconomy economy)
        {
            if (economy.EconomyType != WheelEconomyType.Cash)
            {
                return;
            }

            var cashMultiplierPowerup = PowerupManager.GetPowerupImmediate<CashMultiplierPowerup>(PowerupType.CashMultiplier);
            var isCashMultiplierActive = cashMultiplierPowerup != null && cashMultiplierPowerup.IsActive;
            if (isCashMultiplierActive)
            {
                PlayBonusCashReceived(cashMultiplierPowerup.Multiplier);
            }
        }
        
        /// <summary>
        /// The instance is created at _centerScreenPos and then parented with worldPositionStays
        /// false, so that position is read as local to the canvas. The multiplier is appended to
        /// the prefab's text; for example, a text of "x" with multiplier 3 shows "x3".
        /// </summary>
        public void PlayBonusCashReceived(int multiplier)
        {
            var fxObject = Instantiate(_cashMultiplierTextPrefab, _centerScreenPos, Quaternion.identity);
            fxObject.transform.SetParent(_fxUiCanvas, false);
            // show the multiplier
            fxObject.GetComponentInChildren<TMPro.TextMeshProUGUI>().text += multiplier;
        }

        /// <summary>
        /// A second call before the animation ends replaces the stored callback, so only the latest
        /// one fires.
        /// </summary>
        public void PlayFastMinersPurchaseAnimation(Action animationEndCallback)
        {
            _pickAxeAnimationEndedCallback = animationEndCallback;
            
            if(!_pickAxeAnimationController.TrySetTrigger(PLAY_PICK_AXE_ANIMATION_TRIGGER_NAME))
                OnPickAxeAnimationEnded();
        }

        /// <summary>
        /// depth is the z half-extent of the model's first MeshRenderer. For example, an icon at z
        /// = 10 with an extent of 0.5 gives a start z of 9.5. The centre target is the viewport
        /// midpoint at the same distance from FXCamera as the start point, so the bottle crosses
        /// the screen without changing depth.
        /// </summary>
        public void PlayStorePowerupPurchasedFx(GameObject powerupIcon, PowerupType powerupType, Action onReachedCenter, Action onFxComplete)
        {
            _onFxComplete = onFxComplete;
            _onReachedCenter = onReachedCenter;
            _powerupType = powerupType;
            
            var prefab = _modelsData[powerupType];
            var depth = prefab.GetComponentInChildren<MeshRenderer>().bounds.extents.z;
            
            //offset it so it won't intersect the camera, which is a large number in biggers ratios.
            _startPosition = powerupIcon.transform.position;
            _startPosition -= new Vector3(0, 0, depth);
            
            var distance = Vector3.Distance(FXCamera.transform.position, _startPosition);
            _centerScreenPos = FXCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, distance));
            _powerupModel = Instantiate(prefab, _startPosition, Quaternion.identity);
            var powerupAnimator = _powerupModel.GetComponentInChildren<Animator>();
            
            // Starts the bottle animation; its Prep and GoToWheel completions come back through
            // OnPowerupAnimationStateCompleted.
            powerupAnimator.TrySetTrigger("GoToWheel");
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.BottleJump, false, 0.55f, 1);
        }

        /// <summary>
        /// Needs the Vector3Tween component on the spawned model and the positions computed in
        /// PlayStorePowerupPurchasedFx; success of the tween's promise continues the sequence.
        /// </summary>
        private void TweenPowerupBottleToCenter()
        {
            var tween = _powerupModel.GetComponent<Vector3Tween>();
            tween.From = _startPosition;
            tween.To = _centerScreenPos;
            Promise promise = tween.Play(-1, EasingType.None, null);
            promise.WhenSuccess(OnBottleAnimationReachedCenter);
        }

        /// <summary>
        /// Clears the callback after invoking it so it runs once, then plays the start effects with
        /// animation.
        /// </summary>
        private void OnBottleAnimationReachedCenter()
        {
            _onReachedCenter.SafeInvoke();
            _onReachedCenter = null;
            
            PlayPowerupStartedFx(_powerupType, true);
        }

        /// <summary>
        /// With animate false, CashMultiplier jumps straight to the "Powerup Active" state; with
        /// true, only the IsVisible bool is set so the animator's own transition plays. MinersSpeed
        /// has no effect here, and unknown types are logged as errors.
        /// </summary>
        public void PlayPowerupStartedFx(PowerupType powerupType, bool animate)
        {
            switch (powerupType)
            {
                case PowerupType.CashMultiplier:
                    if (!animate)
                    {
                        _wheelCenterPieceAnimator.Play("Powerup Active");
                    }
                    _wheelCenterPieceAnimator.TrySetBool("IsVisible", true);
                    break;

                case PowerupType.MinersSpeed:
                    break;

                case PowerupType.SpinCap:
                    TurnOnSpinsCapPowerup(animate);
                    break;
                case PowerupType.SpinRegeneration:
                    SetSpinRegenerationEffect(true);
                    break;
                case PowerupType.DoubleHit:
                    SetDoubleHitEffect(true);
                    break;
                default:
                    Debugger.Log("Trying to play invalid PowerType: " + powerupType, Debugger.LogLevelType.Error, LogEntryCategory.PowerUps);
                    return;
            }
        }

        private void SetDoubleHitEffect(bool isOn)
        {
            _doubleHitPowerupCannonIndicator.SetActive(isOn);
        }

        private void SetSpinRegenerationEffect(bool isOn)
        {
            _fasterSpinRegenerationParticles.SetActive(isOn);
        }

        /// <summary>
        /// The animated path runs the spin bar exit effect and, in its callback, swaps to the cap
        /// texture, applies the cap, refreshes the bar with the current spins and restores the
        /// previous timing. The direct path applies the same texture, cap and refresh at once. If
        /// the powerup cannot be fetched, only an error is logged.
        /// </summary>
        private void TurnOnSpinsCapPowerup(bool animate)
        {
            SpinCapPowerup spinsCapPowerup = PowerupManager.GetPowerupImmediate<SpinCapPowerup>(PowerupType.SpinCap);
            if (spinsCapPowerup == null)
            {
                Debugger.Log("tried to turn on spins cap powerup, but failed to get it -> powerup == null",
                    Debugger.LogLevelType.Error, LogEntryCategory.PowerUps);
                return;
            }
            
            SpinBar spinBar = JellySingletonHolder<SpinBar, SpinBar>.Instance;
            if (animate)
            {
                spinBar.SetNewTimeToPlay(_spinsCapBarSpeed, SPINS_CAP_BAR_MOVEMENT_SPEED);
                spinBar.PlaySpinBarExitEffect(() =>
                {
                    spinBar.SwitchToSpinsCapTexture();
                    spinBar.SetPowerupCapacity(spinsCapPowerup.Cap);
                    spinBar.SetNewTimeToPlay(_spinsCapBarSpeed, SPINS_CAP_BAR_MOVEMENT_SPEED);
                    spinBar.UpdateSpinsBarVisual(JellySingletonHolder<GameManager, GameManager>.Instance.Spins, true);
                    spinBar.ReturnOldTimeToPlay();
                });
            }
            else
            {
                spinBar.SwitchToSpinsCapTexture();
                spinBar.SetPowerupCapacity(spinsCapPowerup.Cap);
                spinBar.UpdateSpinsBarVisual(JellySingletonHolder<GameManager, GameManager>.Instance.Spins, true);
            }
        }

        /// <summary>
        /// Mirrors the animated path of TurnOnSpinsCapPowerup but goes back to the regular texture
        /// and capacity; turning off is always animated.
        /// </summary>
        private void TurnOffSpinsCapPowerup()
        {
            var spinBar = JellySingletonHolder<SpinBar, SpinBar>.Instance;
            spinBar.SetNewTimeToPlay(_spinsCapBarSpeed, SPINS_CAP_BAR_MOVEMENT_SPEED);
            spinBar.PlaySpinBarExitEffect(() =>
            {
                spinBar.SwitchToRegularTexture();
                spinBar.ResetPowerupCapacity();
                spinBar.SetNewTimeToPlay(_spinsCapBarSpeed, SPINS_CAP_BAR_MOVEMENT_SPEED);
                spinBar.UpdateSpinsBarVisual(JellySingletonHolder<GameManager, GameManager>.Instance.Spins, true);
                spinBar.ReturnOldTimeToPlay();
            });
        }

        /// <summary>
        /// Counterpart of PlayPowerupStartedFx, subscribed to PowerupManager.PowerupStopped; it
        /// hides or resets each effect and logs unknown types as errors.
        /// </summary>
        public void PlayPowerupStoppedFx(PowerupType powerupType)
        {
            switch (powerupType)
            {
                case PowerupType.CashMultiplier:
                    _wheelCenterPieceAnimator.TrySetBool("IsVisible", false);
                    break;

                case PowerupType.MinersSpeed:
                {
                    break;
                }

                case PowerupType.SpinCap:
                {
                    TurnOffSpinsCapPowerup();
                    break;
                }
                case PowerupType.SpinRegeneration:
                    SetSpinRegenerationEffect(false);
                    break;
                case PowerupType.DoubleHit:
                    SetDoubleHitEffect(false);
                    break;
                default:
                    Debugger.Log("Trying to stop invalid PowerType: " + powerupType, Debugger.LogLevelType.Error,
                        LogEntryCategory.PowerUps);
                    return;
            }
        }

        private void OnWheelSwitchAnimationStarted()
        {
            SetSpinRegenerationEffect(false);
        }
        
        /// <summary>
        /// After a wheel switch the particles follow the manager's actual state, so they stay
        /// hidden if the powerup ended during the switch.
        /// </summary>
        private void OnWheelSwitchAnimationEnded()
        {
            bool isSpinRegenerationActive = PowerupManager.IsPowerupActive(PowerupType.SpinRegeneration);
            SetSpinRegenerationEffect(isSpinRegenerationActive);
        }

        /// <summary>
        /// InitalizeModels must run before any purchase effect, because PlayStorePowerupPurchasedFx
        /// reads _modelsData.
        /// </summary>
        private void Awake()
        {
            InitalizeModels();
            SubscribeToPickAxeAnimationEvents();
            JellyServiceLocator.AnimationsEventBus.PowerupAnimationStateCompleted += OnPowerupAnimationStateCompleted;
            JellyServiceLocator.AnimationsEventBus.WheelSwitchAnimationStarted += OnWheelSwitchAnimationStarted;
            JellyServiceLocator.AnimationsEventBus.WheelSwitchAnimationEnded += OnWheelSwitchAnimationEnded;
            JellyServiceLocator.GameplayEventBus.CameraTransitionStart += OnCameraTransitionStart;
            JellyServiceLocator.GameplayEventBus.CameraTransitionEnd += OnCameraTransitionEnd;
        }

        /// <summary>
        /// Every event bus subscription made in Awake is removed here. Manager and signal
        /// unsubscription is guarded by null checks on the injected properties.
        /// </summary>
        protected void OnDestroy()
        {
            JellyServiceLocator.AnimationsEventBus.PowerupAnimationStateCompleted -= OnPowerupAnimationStateCompleted;
            JellyServiceLocator.AnimationsEventBus.WheelSwitchAnimationStarted -= OnWheelSwitchAnimationStarted;
            JellyServiceLocator.AnimationsEventBus.WheelSwitchAnimationEnded -= OnWheelSwitchAnimationEnded;
            JellyServiceLocator.GameplayEventBus.CameraTransitionStart -= OnCameraTransitionStart;
            JellyServiceLocator.GameplayEventBus.CameraTransitionEnd -= OnCameraTransitionEnd;
            
            if (PowerupManager != null)
            {
                // The pick-axe handler is detached only while a MinersSpeed powerup exists;
                // otherwise the subscription made in Awake is left in place.
                if(PowerupManager.IsPowerupExists(PowerupType.MinersSpeed))
                    UnsubscribeFromPickAxeAnimationEvents();
                PowerupManager.PowerupActivated -= OnPowerupActivated;
                PowerupManager.PowerupStopped -= PlayPowerupStoppedFx;
            }
            

            if (SpinEndSignal == null)
            {
                return;
            }
            
            SpinEndSignal.RemoveListener(OnWheelSpinEnd);
        }
    }
}
