/*
 * Initialize asks the competition manager for the active competition and subscribes only if it is
 * a challenge. Dispose removes every subscription and also runs before subscribing, so a second
 * subscription never doubles the handlers. Server replies feed the matching challenge's remaining
 * time and score into the manager. Every display moment ends in TryConsumeChallengePoints, which
 * looks the competition up again and dispatches ConsumeChallengePointsSignal only while it is a
 * running challenge holding unconsumed points.
 */
using System;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Signals.Challenges;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Game.Events;
using PirateKings.GUI;
using PirateKings.GUI.MainMenu;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// Only listens while the active competition is a challenge. It takes the challenge's score
    /// and time from server replies, and asks for the new points to be shown at the moments the
    /// tournament points are: after menus, transitions, animations, purchases and mini games.
    /// </summary>
    public class ChallengePointsSyncService : IChallengePointsSyncService
    {
        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public TransitionManager TransitionManager { get; set; }

        [Inject]
        public IPirateKingsAnimationsEventBus AnimationEvents { get; set; }

        [Inject]
        public ConsumeChallengePointsSignal ConsumeChallengePointsSignal { get; set; }

        [Inject]
        public IMainMenuInteractionInterface MainMenu { get; set; }

        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public EndMiniGameBombStrikeSignal EndMiniGameBombStrikeSignal { get; set; }

        [Inject]
        public EndMiniGamePickUntilFailSignal EndMiniGamePickUntilFailSignal { get; set; }

        [Inject]
        public EndMiniGameAfterPurchase3ChestsSignal EndMiniGameAfterPurchase3ChestsSignal { get; set; }

        [Inject]
        public EndMiniGameAfterPurchasePinataSignal EndMiniGameAfterPurchasePinataSignal { get; set; }

        /// <summary>
        /// True from the side menu opening until the next close, where OnSideMenuStateChanged reads
        /// and resets it.
        /// </summary>
        private bool _sideMenuOpened;

        public void Initialize()
        {
            // If the lookup fails, the failure is only logged and no handler is subscribed.
            CompetitionManager.GetActiveCompetition().Done(SubscribeToEvents, exception =>
                Debugger.Log("Challenge points are not synced: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Challenges));
        }

        public void Dispose()
        {
            CkmClient.OnServerResponse -= OnServerResponse;
            TransitionManager.OnTransitionEnd -= OnTransitionEnd;
            AnimationEvents.GoldenWedgeAnimationEnded -= TryConsumeChallengePoints;
            AnimationEvents.BuildIslandItemAnimationCompleted -= TryConsumeChallengePoints;
            MainMenu.SideMenuStateChanged -= OnSideMenuStateChanged;
            EndMiniGameBombStrikeSignal.RemoveListener(TryConsumeChallengePoints);
            EndMiniGamePickUntilFailSignal.RemoveListener(TryConsumeChallengePoints);
            EndMiniGameAfterPurchase3ChestsSignal.RemoveListener(TryConsumeChallengePoints);
            EndMiniGameAfterPurchasePinataSignal.RemoveListener(OnPinataMiniGameEnded);
            // Only the GUI manager subscription is guarded by a null check on its instance;
            // removing C# event handlers that were never added does nothing, so Dispose can run
            // before any subscription.
            if (JellySingletonHolder<GUIManager, GUIManager>.Instance != null)
            {
                JellySingletonHolder<GUIManager, GUIManager>.Instance.PurchaseCompletelyHandled -= OnPurchaseCompletelyHandled;
            }
        }

        private void SubscribeToEvents(Competition competition)
        {
            // Any other competition type, or none at all, leaves every handler unsubscribed.
            if (competition == null || !competition.IsChallenge)
            {
                return;
            }

            // Clearing first keeps a repeated Initialize from adding each handler twice.
            Dispose();
            CkmClient.OnServerResponse += OnServerResponse;
            TransitionManager.OnTransitionEnd += OnTransitionEnd;
            AnimationEvents.GoldenWedgeAnimationEnded += TryConsumeChallengePoints;
            AnimationEvents.BuildIslandItemAnimationCompleted += TryConsumeChallengePoints;
            MainMenu.SideMenuStateChanged += OnSideMenuStateChanged;
            EndMiniGameBombStrikeSignal.AddListener(TryConsumeChallengePoints);
            EndMiniGamePickUntilFailSignal.AddListener(TryConsumeChallengePoints);
            EndMiniGameAfterPurchase3ChestsSignal.AddListener(TryConsumeChallengePoints);
            EndMiniGameAfterPurchasePinataSignal.AddListener(OnPinataMiniGameEnded);
            JellySingletonHolder<GUIManager, GUIManager>.Instance.PurchaseCompletelyHandled += OnPurchaseCompletelyHandled;
        }

        private void OnServerResponse(BaseServerResponse response)
        {
            // Invalid replies, or replies without player state or tournament data, change nothing.
            if (!response.IsValid || response.PlayerState == null || response.PlayerState.TournamentsData.IsNullOrEmpty())
            {
                return;
            }

            // The competition is looked up for each reply, so a reply that arrives during a fetch
            // is applied once that fetch resolves.
            CompetitionManager.GetActiveCompetition().Done(competition =>
            {
                if (competition == null || !competition.IsChallenge)
                {
                    return;
                }

                foreach (var challengeData in response.PlayerState.TournamentsData)
                {
                    // Only the entry whose TournamentId equals the active competition's id is
                    // applied; the other entries are skipped.
                    if (challengeData.TournamentId != competition.Id)
                    {
                        continue;
                    }

                    // In CompetitionManager a negative time is ignored, while the score is always
                    // applied.
                    CompetitionManager.SyncTimer(challengeData.RemaningTimeInSec);
                    CompetitionManager.SyncScore(challengeData.Score);
                }
            });
        }

        private void OnTransitionEnd(TransitionManager.TransitionState transitionState)
        {
            // Only the final transition state counts, so each transition triggers at most one
            // attempt.
            if (transitionState == TransitionManager.TransitionState.EndTransition)
            {
                TryConsumeChallengePoints();
            }
        }

        /// <summary>
        /// Points are consumed only when the side menu closes after having been open.
        /// </summary>
        private void OnSideMenuStateChanged(MainMenuState state)
        {
            if (state == MainMenuState.SideMenuOpened)
            {
                _sideMenuOpened = true;
            }
            else if (state == MainMenuState.Closed && _sideMenuOpened)
            {
                _sideMenuOpened = false;
                TryConsumeChallengePoints();
            }
        }

        /// <summary>
        /// A purchase made during a mini game leaves the points to the mini game's end.
        /// </summary>
        private void OnPurchaseCompletelyHandled(bool success)
        {
            // The success flag is not checked, so a failed purchase outside a mini game also
            // triggers an attempt.
            if (!MiniGameManager.IsMiniGameInProgress)
            {
                TryConsumeChallengePoints();
            }
        }

        private void OnPinataMiniGameEnded(bool isSuccess)
        {
            // The pinata signal carries a result, so it needs this adapter; the result is ignored
            // and points are tried either way.
            TryConsumeChallengePoints();
        }

        private void TryConsumeChallengePoints()
        {
            CompetitionManager.GetActiveCompetition().Done(competition =>
            {
                // All four conditions are read when the lookup resolves, not when the triggering
                // event fired.
                if (competition != null && competition.IsChallenge && competition.State == CompetitionStateType.Running && competition.HasUnconsumedPoints)
                {
                    ConsumeChallengePointsSignal.Dispatch();
                }
            });
        }
    }
}
