/*
 * Drives the visual and audio effects around entering and leaving mini games: animators for the
 * entry sequence, leaves, race cover and doors, a blast particle effect, a ship loader, and the
 * start and end popups. Each Play method sets an animator trigger and stores a fresh promise in a
 * field. An AnimatorEventTriggersController built in Awake calls the end handler tied to a named
 * animator state, and that handler resolves the stored promise. If the trigger can't be set, the
 * promise is resolved at once, so callers don't wait on an animation that won't run. Popup
 * promises resolve from the popups' own events.
 */
using System;
using UnityEngine;
using Experiments.PirateKings.Animation;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using RSG;
using PirateKings.Utils;
using strange.extensions.mediation.impl;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;

namespace PirateKings.Framework.Services
{
	public class MiniGameFxManager : View, IMiniGameFxManager
	{
		#region Inject
		[Inject]
		public ClaimMiniGamePickUntilFailSignal ClaimMiniGamePickUntilFailSignal { get; set; }

		#endregion

		#region Editor

		/// <summary>
		/// Trigger names sent to the animators; the matching *_STATE names below are the states the
		/// event controllers watch to resolve each promise.
		/// </summary>
		private const string START_MINI_GAME_TRIGGER_NAME = "StartMiniGame";
        private const string TEASER_MINI_GAME_TRIGGER_NAME = "TeaseMiniGame";

        private const string COVER_LEAVES_TRIGGER_NAME = "CoverLeaves";
        private const string UNCOVER_LEAVES_TRIGGER_NAME = "UncoverLeaves";
		/// <summary>
		/// Used as a state name for Animator.Play in CoverLeavesInstantly, not as a trigger.
		/// </summary>
		private const string LEAVES_COVERED_TRIGGER_NAME = "Leaves Covered";

		/// <summary>
		/// The race and doors animators share the same trigger and state names. Each name goes to
		/// its own animator and its own event controller, so their promises stay separate.
		/// </summary>
		private const string COVER_RACE_TRIGGER_NAME = "DoorClose";
        private const string UNCOVER_RACE_TRIGGER_NAME = "DoorOpen";

        private const string CLOSE_DOORS_TRIGGER_NAME = "DoorClose";
        private const string OPEN_DOORS_TRIGGER_NAME = "DoorOpen";

		private const string START_LOADING_LOOP_TRIGGER_NAME = "StartLoadingLoop";
        private const string STOP_LOADING_LOOP_TRIGGER_NAME = "StopLoadingLoop";

        private const string ENTER_MINI_GAME_STATE = "EnterMiniGameState";
        private const string TEASER_STATE = "TeaserState";

        private const string COVER_LEAVES_STATE = "CoverLeavesState";
        private const string UNCOVER_LEAVES_STATE = "UncoverLeavesState";

		private const string COVER_RACE_STATE = "DoorCloseState";
        private const string UNCOVER_RACE_STATE = "DoorOpenState";

		private const string CLOSE_DOORS_STATE = "DoorCloseState";
        private const string OPEN_DOORS_STATE = "DoorOpenState";

		/// <summary>
		/// Seconds PlayMissionLoaderAnimation waits before its promise resolves.
		/// </summary>
		private const float LOADER_ANIMATION_DELAY = 0.6f;

		[SerializeField]
		private Animator _leavesAnimator;

		[SerializeField]
        private Animator _raceAnimator;

		[SerializeField]
        private Animator _doorsAnimator;

		[SerializeField]
		private Animator _enterMiniGameAnimator;

		[SerializeField]
		private Animator _shipLoaderAnimator;

		[SerializeField]
		private Camera _blastCamera;

		[SerializeField]
		private ParticleSystem _blastParticleSystem;

		/// <summary>
		/// Duration in seconds, limited to 0.01 to 5 in the inspector, that PlayBlast lets the
		/// particles run before stopping them and resolving.
		/// </summary>
		[Range(0.01f, 5.0f)]
		[SerializeField]
		private float _blastAnimationTime;

		[SerializeField]
		private EasterMiniGameStartPopupView _startMiniGamePopupView;

		[SerializeField]
		private EasterMiniGameEndPopupView _endMiniGamePopupView;

		#endregion

		private AnimatorEventTriggersController _enterMiniGameAnimatorEventController;

		private AnimatorEventTriggersController _leavesAnimatorEventController;

        private AnimatorEventTriggersController _raceAnimatorEventController;

         private AnimatorEventTriggersController _doorsAnimatorEventController;

		/// <summary>
		/// Each of these promise fields holds the promise from the latest call of the matching Play
		/// method. The end handler resolves whichever promise is stored at that moment, so a second
		/// call before the animation ends means only the newest promise is resolved by the handler.
		/// </summary>
		private Promise _teaserAnimationEnd;

		private Promise _enterMiniGameAnimationEnd;

		private Promise _coverLeavesAnimationEnd;

		private Promise _uncoverLeavesAnimationEnd;

        private Promise _coverRaceAnimationEnd;

        private Promise _uncoverRaceAnimationEnd;

        private Promise _closeDoorsAnimationEnd;

        private Promise _openDoorsAnimationEnd;

        /// <summary>
        /// Resolved in HideMiniGameStartPopup when the start popup's button is clicked.
        /// </summary>
        private Promise _startMiniGamePopupClosedPromise;

        /// <summary>
        /// Created by PlayMiniGameEndPopupClaimAnimation and resolved when the end popup reports it
        /// is hidden.
        /// </summary>
        private Promise _endMiniGamePopupClosedPromise;

		/// <summary>
		/// The event controllers are built here, before any Play call, so the end handlers are in
		/// place for the first trigger. Registering the camera is deferred until the
		/// GameplayStrangeContextInitialized event.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			SetupEnterMiniGameAnimatorEvents();
			SetupLeavesAnimatorEvents();
			SetupRaceAnimatorEvents();
			SetupDoorsAnimatorEvents();
			SubscribeToServiceLocatorInitialized();
		}

		public IPromise PlayTeaserAnimation()
		{
			_teaserAnimationEnd = new Promise();

			// A false result from TrySetTrigger means the trigger wasn't set, so the promise is
			// resolved now rather than left waiting for an end handler.
			if (!_enterMiniGameAnimator.TrySetTrigger(TEASER_MINI_GAME_TRIGGER_NAME))
				_teaserAnimationEnd.SafeResolve();
			return _teaserAnimationEnd;
		}

		public IPromise PlayEnterMiniGameAnimation()
		{
			_enterMiniGameAnimationEnd = new Promise();

			if (!_enterMiniGameAnimator.TrySetTrigger(START_MINI_GAME_TRIGGER_NAME))
				_enterMiniGameAnimationEnd.SafeResolve();
			return _enterMiniGameAnimationEnd;
		}

		public IPromise PlayCoverLeavesAnimation()
		{
			_coverLeavesAnimationEnd = new Promise();

            if (!_leavesAnimator.TrySetTrigger(COVER_LEAVES_TRIGGER_NAME))
                _coverLeavesAnimationEnd.SafeResolve();
			
			// The sound plays even when the trigger failed and the promise is already resolved.
			JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.EasterMiniGameLeavesOpen, false, 0f, 1f);

			return _coverLeavesAnimationEnd;
		}

		public IPromise PlayUncoverLeavesAnimation()
		{
			_uncoverLeavesAnimationEnd = new Promise();

            if (!_leavesAnimator.TrySetTrigger(UNCOVER_LEAVES_TRIGGER_NAME))
                _uncoverLeavesAnimationEnd.SafeResolve();

			// As with covering, the closing sound plays whether or not the trigger was set.
			JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.EasterMiniGameLeavesClose, false, 0f, 1f);

			return _uncoverLeavesAnimationEnd;
		}

        public IPromise PlayCoverRaceAnimation()
        {
			_coverRaceAnimationEnd = new Promise();

            if (!_raceAnimator.TrySetTrigger(COVER_RACE_TRIGGER_NAME))
                _coverRaceAnimationEnd.SafeResolve();

			return _coverRaceAnimationEnd;
        }
		public IPromise PlayUncoverRaceAnimation()
        {
			_uncoverRaceAnimationEnd = new Promise();

            if (!_raceAnimator.TrySetTrigger(UNCOVER_RACE_TRIGGER_NAME))
                _uncoverRaceAnimationEnd.SafeResolve();

			return _uncoverRaceAnimationEnd;
        }

		public IPromise PlayCloseDoorsAnimation()
        {
			_closeDoorsAnimationEnd = new Promise();

            if (!_doorsAnimator.TrySetTrigger(CLOSE_DOORS_TRIGGER_NAME))
                _closeDoorsAnimationEnd.SafeResolve();

			return _closeDoorsAnimationEnd;
        }

		public IPromise PlayOpenDoorsAnimation()
        {
			_openDoorsAnimationEnd = new Promise();

            if (!_doorsAnimator.TrySetTrigger(OPEN_DOORS_TRIGGER_NAME))
                _openDoorsAnimationEnd.SafeResolve();

			return _openDoorsAnimationEnd;
        }

        /// <summary>
        /// Jumps the leaves animator straight into the covered state. No promise is created or
        /// resolved, and _coverLeavesAnimationEnd is left untouched.
        /// </summary>
        public void CoverLeavesInstantly()
        {
            _leavesAnimator.Play(LEAVES_COVERED_TRIGGER_NAME);
        }

		/// <summary>
		/// Starts the particles and the explosion sound, then uses the coroutine service to wait
		/// _blastAnimationTime seconds. The local OnAnimationEnded then stops the particles and
		/// resolves the promise. With _blastAnimationTime at 1.5, the promise resolves about 1.5 s
		/// after the call.
		/// </summary>
		public IPromise PlayBlast()
		{
			var promise = new Promise();

			var coroutineService = MideRel.JellyServiceLocator.CoroutineService;

			// Passing true also plays child particle systems.
			_blastParticleSystem.Play(true);
			JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.EasterMiniGameBombExplosion, false, 0f, 1f);

			coroutineService.WaitFor(OnAnimationEnded, _blastAnimationTime);

			return promise;

			void OnAnimationEnded()
			{
				_blastParticleSystem.Stop();
				promise.Resolve();
			}
		}

		/// <summary>
		/// Toggles the GameObject of the same camera that SetCameraToCameraService registers as
		/// MinigameLauncher.
		/// </summary>
		public void SetMiniGameLauncherCameraEnabled(bool isEnabled)
		{
			_blastCamera.gameObject.SetActive(isEnabled);
		}

		public IPromise ShowMiniGameStartPopup()
		{
			_startMiniGamePopupClosedPromise = new Promise();

			// Remove-then-add keeps a single ButtonClicked handler however often the popup is
			// shown. A click resolves the returned promise through HideMiniGameStartPopup.
			_startMiniGamePopupView.ButtonClicked -= OnStartMiniGamePopupClosed;
			_startMiniGamePopupView.ButtonClicked += OnStartMiniGamePopupClosed;

			_startMiniGamePopupView.Show();

			return _startMiniGamePopupClosedPromise;
		}

		/// <summary>
		/// A claim click only dispatches ClaimMiniGamePickUntilFailSignal. The PopupHidden event
		/// resolves the promise that exists only once PlayMiniGameEndPopupClaimAnimation has been
		/// called.
		/// </summary>
		public void ShowMiniGameEndPopup(long currentCashBalance, MiniGamePickUntilFailData data)
		{
			// Each event is removed before being added, so repeated shows don't stack handlers.
			_endMiniGamePopupView.ButtonClicked -= OnEndMiniGameClaimButtonClicked;
			_endMiniGamePopupView.ButtonClicked += OnEndMiniGameClaimButtonClicked;

			_endMiniGamePopupView.PopupHidden -= OnEndMiniGamePopupClosed;
			_endMiniGamePopupView.PopupHidden += OnEndMiniGamePopupClosed;

			_endMiniGamePopupView.Show();

			_endMiniGamePopupView.Init(currentCashBalance, data);
		}

		public IPromise PlayMiniGameEndPopupClaimAnimation()
		{
			// The promise is created before the hide animation starts, so PopupHidden finds a
			// pending promise to resolve.
			_endMiniGamePopupClosedPromise = new Promise();
			_endMiniGamePopupView.PlayHideAnimation();
			return _endMiniGamePopupClosedPromise;
		}

		public IPromise PlayMissionLoaderAnimation()
		{
			// The trigger result is ignored; the returned promise comes from a fixed 0.6 s wait,
			// not from the animator.
			_shipLoaderAnimator.TrySetTrigger(START_LOADING_LOOP_TRIGGER_NAME);
			return MideRel.JellyServiceLocator.CoroutineService.WaitFor(LOADER_ANIMATION_DELAY);
		}

		public IPromise StopMissionLoaderAnimation()
		{
			_shipLoaderAnimator.TrySetTrigger(STOP_LOADING_LOOP_TRIGGER_NAME);
			// Returns an already resolved promise, so the stop animation is not awaited.
			return Promise.Resolved();
		}

		public void HideMiniGameEndPopup()
		{
			_endMiniGamePopupView.Hide();
			// Switches the music back to the main theme along with hiding the popup.
			JellySingletonHolder<AudioManager, AudioManager>.Instance.ChangeMusicToMainTheme();
		}

		/// <summary>
		/// Ties each leaves state to the handler that resolves its promise; the race, doors and
		/// entry setups below follow the same pattern.
		/// </summary>
		private void SetupLeavesAnimatorEvents()
		{
			var events = new AnimatorEventTriggerData[]
			{
				new AnimatorEventTriggerData(COVER_LEAVES_STATE, null, OnCoverLeavesAnimationEnd),
				new AnimatorEventTriggerData(UNCOVER_LEAVES_STATE, null, OnUncoverLeavesAnimationEnd),
			};

			_leavesAnimatorEventController = new AnimatorEventTriggersController(_leavesAnimator, events);
		}

		private void SetupRaceAnimatorEvents()
		{
			var events = new AnimatorEventTriggerData[]
			{
				new AnimatorEventTriggerData(COVER_RACE_STATE, null, OnCoverRaceAnimationEnd),
				new AnimatorEventTriggerData(UNCOVER_RACE_STATE, null, OnUncoverRaceAnimationEnd),
			};

			_raceAnimatorEventController = new AnimatorEventTriggersController(_raceAnimator, events);
		}

		private void SetupDoorsAnimatorEvents()
		{
			var events = new AnimatorEventTriggerData[]
			{
				new AnimatorEventTriggerData(CLOSE_DOORS_STATE, null, OnCloseDoorsAnimationEnd),
				new AnimatorEventTriggerData(OPEN_DOORS_STATE, null, OnOpenDoorsAnimationEnd),
			};

			_doorsAnimatorEventController = new AnimatorEventTriggersController(_doorsAnimator, events);
		}

		private void  SetupEnterMiniGameAnimatorEvents()
		{
			var events = new AnimatorEventTriggerData[]
			{
				new AnimatorEventTriggerData(TEASER_STATE, null, OnTeaserAnimationEnd),
				new AnimatorEventTriggerData(ENTER_MINI_GAME_STATE, null, OnEnterMiniGameAnimationEnd),
			};

			_enterMiniGameAnimatorEventController = new AnimatorEventTriggersController(_enterMiniGameAnimator, events);
		}

		/// <summary>
		/// Subscribed in Awake and removed either after the first event or in OnDestroy, so the
		/// camera is registered at most once.
		/// </summary>
		private void SubscribeToServiceLocatorInitialized()
		{
			MideRel.JellyServiceLocator.GameplayStrangeContextInitialized += OnGameplayStrangeContextInitialized;
		}

		private void UnsubscribeFromServiceLocatorInitialized()
		{
			MideRel.JellyServiceLocator.GameplayStrangeContextInitialized -= OnGameplayStrangeContextInitialized;
		}

		private void OnTeaserAnimationEnd()
		{
			_teaserAnimationEnd.SafeResolve();
		}

		private void OnEnterMiniGameAnimationEnd()
		{
			_enterMiniGameAnimationEnd.SafeResolve();
		}

		private void OnEndMiniGamePopupClosed()
		{
			// Returns when the claim promise is already resolved, so a later hide does nothing.
			if (!_endMiniGamePopupClosedPromise.IsPending())
				return;

			// Claim clicks are detached once the popup has closed. PopupHidden stays subscribed
			// until the next Show replaces it.
			_endMiniGamePopupView.ButtonClicked -= OnEndMiniGameClaimButtonClicked;

			_endMiniGamePopupClosedPromise.Resolve();
		}

		private void OnEndMiniGameClaimButtonClicked()
		{
			ClaimMiniGamePickUntilFailSignal.Dispatch();
			//No resolve, waiting for hide animation
		}

		private void OnUncoverLeavesAnimationEnd()
        {
            _uncoverLeavesAnimationEnd.SafeResolve();
        }

        private void OnCoverLeavesAnimationEnd()
        {
            _coverLeavesAnimationEnd.SafeResolve();
        }

		private void OnCoverRaceAnimationEnd()
        {
            _coverRaceAnimationEnd.SafeResolve();
        }
		private void OnUncoverRaceAnimationEnd()
        {
            _uncoverRaceAnimationEnd.SafeResolve();
        }

		private void OnCloseDoorsAnimationEnd()
        {
            _closeDoorsAnimationEnd.SafeResolve();
        }

		private void OnOpenDoorsAnimationEnd()
        {
            _openDoorsAnimationEnd.SafeResolve();
        }

		/// <summary>
		/// Runs once: it registers the camera, then unsubscribes. If the camera service is null at
		/// that point, the camera stays unregistered, because the subscription is already gone.
		/// </summary>
		private void OnGameplayStrangeContextInitialized()
		{
			SetCameraToCameraService();
			UnsubscribeFromServiceLocatorInitialized();
		}

		private void HideMiniGameStartPopup()
		{
			// The guard turns repeated clicks into no-ops, and the handler is removed before
			// resolving.
			if (!_startMiniGamePopupClosedPromise.IsPending())
				return;

			_startMiniGamePopupView.ButtonClicked -= OnStartMiniGamePopupClosed;

			_startMiniGamePopupClosedPromise.Resolve();
		}
		private void OnStartMiniGamePopupClosed()
		{
			HideMiniGameStartPopup();
		}

		/// <summary>
		/// Disposes the event controllers and drops the context subscription before the base View
		/// teardown.
		/// </summary>
		protected override void OnDestroy()
		{
			DisposeOfAnimatorEventControllers();
			UnsubscribeFromServiceLocatorInitialized();

			base.OnDestroy();
		}

		/// <summary>
		/// The null checks let this run even if not every controller was created.
		/// </summary>
		private void DisposeOfAnimatorEventControllers()
		{
			if (_enterMiniGameAnimatorEventController != null)
				_enterMiniGameAnimatorEventController.Dispose();

			if (_leavesAnimatorEventController != null)
				_leavesAnimatorEventController.Dispose();

			if (_raceAnimatorEventController != null)
				_raceAnimatorEventController.Dispose();

			if (_doorsAnimatorEventController != null)
				_doorsAnimatorEventController.Dispose();
		}

		/// <summary>
		/// Registers _blastCamera as the MinigameLauncher camera, and does nothing when the service
		/// locator has no camera service.
		/// </summary>
		private void SetCameraToCameraService()
		{
			var gameCameraService = MideRel.JellyServiceLocator.GameCameraService;
			if (gameCameraService == null)
				return;

			gameCameraService.SetCameraOfType(_blastCamera, GameCameraType.MinigameLauncher);
		}
	}
}
