/*
 * Drives a challenge counter bar in the main menu. On registration it asks the competition manager
 * for the active competition; if that competition is a challenge, it loads the challenge art and
 * wires the view to its running, finished or claimed phase. While attached, it listens to wheel
 * spins, top-right menu requests and side menu changes to lock, show or hide the bar, and to timer
 * ticks to show the countdown near the end. A claim, a competition that is not a challenge, or a
 * failed lookup unsubscribes the handlers and destroys the view's game object.
 */
using RSG;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Challenges;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Challenges;
using PirateKings.Framework.Views;
using PirateKings.Game.Challenges;
using PirateKings.GUI.MainMenu;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Mediators
{
	public class ChallengeCounterMediator : Mediator
	{
		/// <summary>
		/// Countdown threshold copied from the competition's ShowTimeBeforeCompetitionEndedInSec;
		/// the view's timer is only updated once the remaining time falls to this value or below.
		/// </summary>
		private double _remainingSecondsToShowTimer;
		/// <summary>
		/// Kept from the asset load started in InitializeWithChallenge, and set back to null in
		/// DestroyCounter.
		/// </summary>
		private IPromise<ChallengeVisualData> _loadVisualDataPromise;

        [Inject]
		public TutorialManager TutorialManager { get; set; }

        [Inject] 
		public TransitionManager TransitionManager { get; set; }

        [Inject] 
        public ChallengeCounterView View { get; set; }
        
        [Inject] 
        public IChallengeBundleLoader ChallengeBundleLoader { get; set; }
        
        [Inject] 
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject] 
        public ShowChallengePopupSignal ShowChallengePopupSignal { get; set; }
        
        [Inject] 
        public ConsumeChallengePointsSignal ConsumeChallengePointsSignal { get; set; }

        public override void OnRegister()
        {
			// The click and consume handlers are attached before Initialize starts the
			// asynchronous competition lookup that decides the bar's state.
			View.Click += OnViewClick;
			ConsumeChallengePointsSignal.AddListener(ConsumeChallengePoints);
            Initialize();
            base.OnRegister();
        }

        public override void OnRemove()
        {
	        View.Click -= OnViewClick;
	        // RemoveAllListeners clears every listener on the signal, not just
	        // ConsumeChallengePoints.
	        ConsumeChallengePointsSignal.RemoveAllListeners();
			UnsubscribeFromGameEvents();
			// These competition handlers are removed directly here.
			// UnsubscribeFromTournamentEvents only removes them after a successful lookup of an
			// active challenge.
			CompetitionManager.Claimed -= AttachToClaimed;
			CompetitionManager.TimerUpdate -= OnChallengeTimerUpdate;
			CompetitionManager.Finished -= AttachToFinishedChallenge;
			base.OnRemove();
        }

        private void UpdateAssets(ChallengeVisualData visualData)
        {
	        if (visualData == null)
			{
				return;
			}
			
			View.UpdateAssets(visualData.CounterPointsSprite);
        }

        private void SubscribeToGameEvents()
		{
			// Each event is removed before it is added, so repeated calls keep exactly one
			// subscription. This happens, for example, when a running challenge later moves to the
			// finished state.
			JellySingletonHolder<IWheel, Wheel>.Instance.OnSpinStarted -= OnSpinStarted;
			JellySingletonHolder<IWheel, Wheel>.Instance.OnSpinStarted += OnSpinStarted;

			JellySingletonHolder<IWheel, Wheel>.Instance.OnFinishSpin -= OnSpinEnd;
			JellySingletonHolder<IWheel, Wheel>.Instance.OnFinishSpin += OnSpinEnd;
			
			MideRel.JellyServiceLocator.GameplayEventBus.ShowTopRightMenu -= TryShow;
			MideRel.JellyServiceLocator.GameplayEventBus.ShowTopRightMenu += TryShow;

			MideRel.JellyServiceLocator.GameplayEventBus.HideTopRightMenu -= TryHide;
			MideRel.JellyServiceLocator.GameplayEventBus.HideTopRightMenu += TryHide;

			MideRel.JellyServiceLocator.MainMenuInterface.SideMenuStateChanged -= OnSideMenuStateChanged;
			MideRel.JellyServiceLocator.MainMenuInterface.SideMenuStateChanged += OnSideMenuStateChanged;
			
			MideRel.JellyServiceLocator.GameplayEventBus.PromotinalNavButtonShowRequest -= TryShow;
			MideRel.JellyServiceLocator.GameplayEventBus.PromotinalNavButtonShowRequest += TryShow;
		}

        private void OnSpinStarted(bool isAutoSpin)
        {
	        // The bar is not clickable while the wheel spins. OnSpinEnd makes it clickable again.
	        View.SetInterractable(false);
        }

        private void OnSpinEnd(WheelSegmentEconomy econumy)
        {
	        View.SetInterractable(true);
        }

        private void OnViewClick()
        {
			// Clicks are ignored during the attack or steal states and during any transition.
			// Otherwise they play the click sound and open the challenge popup from the counter
			// bar trigger.
			if (TransitionManager.CurrentState == global::TransitionManager.TransitionState.Attack ||
			    TransitionManager.CurrentState == global::TransitionManager.TransitionState.Steal ||
			    TransitionManager.IsTransitioning)
			{
				return;
			}
			
	        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.UIClick);
	        ShowChallengePopupSignal.Dispatch(PopupTrigger.CounterBar, false);
        }

        private void UnsubscribeFromGameEvents()
        {
	        // Only the wheel singleton is checked for null. The service locator buses are used
	        // directly.
	        if (JellySingletonHolder<IWheel, Wheel>.Instance != null)
	        {
		        JellySingletonHolder<IWheel, Wheel>.Instance.OnSpinStarted -= OnSpinStarted;
		        JellySingletonHolder<IWheel, Wheel>.Instance.OnFinishSpin -= OnSpinEnd;
	        }
			
	        MideRel.JellyServiceLocator.GameplayEventBus.ShowTopRightMenu -= TryShow;
	        MideRel.JellyServiceLocator.GameplayEventBus.HideTopRightMenu -= TryHide;
	        MideRel.JellyServiceLocator.MainMenuInterface.SideMenuStateChanged -= OnSideMenuStateChanged;
	        MideRel.JellyServiceLocator.GameplayEventBus.PromotinalNavButtonShowRequest -= TryShow;
        }

        private void UnsubscribeFromTournamentEvents()
        {
            // The handlers are only removed when the lookup returns a challenge. If it returns
            // nothing, something else, or fails, they stay attached until OnRemove.
            CompetitionManager.GetActiveCompetition().Then(competition =>
            {
                if (competition != null && competition.IsChallenge)
                {
                    CompetitionManager.Claimed -= AttachToClaimed;
                    CompetitionManager.TimerUpdate -= OnChallengeTimerUpdate;
                    CompetitionManager.Finished -= AttachToFinishedChallenge;
                }
            });
        }

        private void OnSideMenuStateChanged(MainMenuState state)
        {
            // Any other menu state leaves the bar's visibility as it is.
            switch (state)
            {
                case MainMenuState.Closed:
                    TryShow();
                    break;
                
                case MainMenuState.SideMenuOpened:
                    TryHide();
                    break;
            }
        }

        private void TryShow()
        {
	        // Showing needs the main menu tab to be visible, no tutorial, and no transition in
	        // progress. If any of these fails, the request is dropped rather than queued.
	        if (!MideRel.JellyServiceLocator.MainMenuInterface.IsTabVisible || TutorialManager.InTutorial ||
	            TransitionManager.IsTransitioning)
	        {
		        return;
	        }
	        
	        View.Show();
        }

        private void TryHide()
        {
	        // During a tutorial, hide requests are ignored as well, so the bar keeps its current
	        // visibility.
	        if (TutorialManager.InTutorial)
	        {
		        return;
	        }
	        
	        View.Hide();
        }

        private void Initialize()
        {
            CompetitionManager.GetActiveCompetition().Then(competition =>
            {
                InitializeWithChallenge(competition);
            }).Catch(e =>
            {
                // Any rejection of the lookup is logged, and the counter is removed.
                Debugger.Log("Failed to initialize challenge counter", Debugger.LogLevelType.Error,
                    LogEntryCategory.Challenges);
                DestroyCounter();
            });
        }

        private void InitializeWithChallenge(Competition competition)
        {   
            // A missing competition, or one that is not a challenge, removes the counter at once.
            if (competition == null || !competition.IsChallenge)
            {
                DestroyCounter();
                return;
            }
            
            // The asset load is not awaited. The state setup below runs straight away, and the
            // sprite is applied whenever the load resolves; UpdateAssets ignores null data.
            _loadVisualDataPromise =  ChallengeBundleLoader.LoadChallengeAssets(competition.AssetBundleId, competition.AssetBundleVersion)
                .Then(visualData =>
                {
                    UpdateAssets(visualData);
                });
            
            _remainingSecondsToShowTimer = competition.ShowTimeBeforeCompetitionEndedInSec;

            // Claimed is hooked for every state, including FinishedAndClaimed, so a claim in any
            // phase tears the bar down.
            CompetitionManager.Claimed -= AttachToClaimed;
            CompetitionManager.Claimed += AttachToClaimed;
            
            switch (competition.State)
            {
                case CompetitionStateType.FinishedNotClaimed:
                    AttachToFinishedChallenge(competition);
                    break;
                
                case CompetitionStateType.Running:
                    AttachToRunningTournament(competition);
                    break;
                
                case CompetitionStateType.FinishedAndClaimed:
                    AttachToClaimed(competition);
                    break;
                
                // Any state other than the three handled ones destroys the counter.
                default:
                    DestroyCounter();
                    break;
            }
        }

        /// <summary>
        /// Reached from initialization or from the Finished event. It drops the timer and Finished
        /// handlers, but keeps the game events and Claimed, so the bar still reacts to menus and
        /// spins until the challenge is claimed.
        /// </summary>
        private void AttachToFinishedChallenge(Competition competition)
        {
            SubscribeToGameEvents();
            CompetitionManager.TimerUpdate -= OnChallengeTimerUpdate;
            CompetitionManager.Finished -= AttachToFinishedChallenge;
            
            View.SetToFinishedState();
            TryShow();
            
            var message = string.Format("Challenge counter bar is set to FINISHED state. ChallengeId={0}", competition.Id);
            MideRel.JellyServiceLocator.TraceLogManager.WriteEntry(message, "Main");
        }

        private void AttachToRunningTournament(Competition competition)
        {
            SubscribeToGameEvents();
            CompetitionManager.Finished -= AttachToFinishedChallenge;
            CompetitionManager.Finished += AttachToFinishedChallenge;

            CompetitionManager.TimerUpdate -= OnChallengeTimerUpdate;
            CompetitionManager.TimerUpdate += OnChallengeTimerUpdate;
            
            View.SetInitialState(competition.CurrentPlayerScore);
            // On the mingle screen, the running bar starts hidden instead of shown.
            if (TransitionManager.IsOnMingleScreen)
            {
                TryHide();
            }
            else
            {
                TryShow();
            }   

            var message = string.Format("Challenge counter bar is set to RUNNING state. ChallengeId={0}", competition.Id);
            MideRel.JellyServiceLocator.TraceLogManager.WriteEntry(message, "Main");
        }
        
        private void AttachToClaimed(Competition competition)
        {
            // Every game, timer, finish and claim handler is detached before the view is
            // destroyed. If a tutorial is active, TryHide does nothing, but DestroyCounter still
            // removes the object.
            UnsubscribeFromGameEvents();
            CompetitionManager.TimerUpdate -= OnChallengeTimerUpdate;
            CompetitionManager.Finished -= AttachToFinishedChallenge;
            CompetitionManager.Claimed -= AttachToClaimed;
            TryHide();
            var message = string.Format("Challenge counter bar has been DESTROYED. Challenge is claimed ChallengeId={0}", competition.Id);
            MideRel.JellyServiceLocator.TraceLogManager.WriteEntry(message, "Main");
            
            DestroyCounter();
        }

        private void OnChallengeTimerUpdate(double remainingTime)
        {
            // For example, with a threshold of 3600, a tick of 5000 seconds is ignored and a tick
            // of 3000 updates the view.
            if (remainingTime <= _remainingSecondsToShowTimer)
            {
                View.UpdateTimer(remainingTime);
            }
        }

        private void ConsumeChallengePoints()
        {
			// The icon bounces immediately, before the asynchronous lookup resolves, even if the
			// competition turns out not to be a challenge.
			View.BounceIcon();

			CompetitionManager.GetActiveCompetition().Then(competition =>
            {
	            if (competition == null || !competition.IsChallenge)
	            {
		            return;
	            }
	            
	            // Both scores are cast to int for the animation from previous to current.
	            // ConsumeScore is then called on the competition after the animation has been
	            // started.
	            View.PlayPointsConsumed((int) competition.PreviousPlayerScore, (int) competition.CurrentPlayerScore);
	            competition.ConsumeScore();
            }).Catch(exception =>
            {
                // A failed lookup or consume is reported both to the debug log and as a custom
                // crash log entry.
                Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Challenges);
                
                CrashlyticsCustomLogsManager.LogFail(
                    CrashlyticsCustomExceptionType.ChallengeCounterBar, "FailedToConsumeChallengePoints", exception.Message);
            });
        }

        private void DestroyCounter()
        {
			// UnsubscribeFromTournamentEvents runs asynchronously, so its handler removal may
			// complete after the view's game object has been queued for destruction.
			_loadVisualDataPromise = null;
			UnsubscribeFromTournamentEvents();			
            GameObject.Destroy(View.gameObject);
        }
    }
}
