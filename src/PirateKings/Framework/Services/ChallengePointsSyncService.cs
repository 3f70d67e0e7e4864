using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Signals.Challenges;
using PirateKings.Game.Events;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// Only listens while the active competition is a challenge. It takes the challenge's score
    /// and time from server replies, and asks for the new points to be shown after transitions
    /// and the golden wedge and island building animations.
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

        public void Initialize()
        {
            CompetitionManager.GetActiveCompetition().Done(SubscribeToEvents, exception =>
                Debugger.Log("Challenge points are not synced: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Challenges));
        }

        public void Dispose()
        {
            CkmClient.OnServerResponse -= OnServerResponse;
            TransitionManager.OnTransitionEnd -= OnTransitionEnd;
            AnimationEvents.GoldenWedgeAnimationEnded -= TryConsumeChallengePoints;
            AnimationEvents.BuildIslandItemAnimationCompleted -= TryConsumeChallengePoints;
        }

        private void SubscribeToEvents(Competition competition)
        {
            if (competition == null || !competition.IsChallenge)
            {
                return;
            }

            Dispose();
            CkmClient.OnServerResponse += OnServerResponse;
            TransitionManager.OnTransitionEnd += OnTransitionEnd;
            AnimationEvents.GoldenWedgeAnimationEnded += TryConsumeChallengePoints;
            AnimationEvents.BuildIslandItemAnimationCompleted += TryConsumeChallengePoints;
        }

        private void OnServerResponse(BaseServerResponse response)
        {
            if (!response.IsValid || response.PlayerState == null || response.PlayerState.TournamentsData.IsNullOrEmpty())
            {
                return;
            }

            CompetitionManager.GetActiveCompetition().Done(competition =>
            {
                if (competition == null || !competition.IsChallenge)
                {
                    return;
                }

                foreach (var challengeData in response.PlayerState.TournamentsData)
                {
                    if (challengeData.TournamentId != competition.Id)
                    {
                        continue;
                    }

                    CompetitionManager.SyncTimer(challengeData.RemaningTimeInSec);
                    CompetitionManager.SyncScore(challengeData.Score);
                }
            });
        }

        private void OnTransitionEnd(TransitionManager.TransitionState transitionState)
        {
            if (transitionState == TransitionManager.TransitionState.EndTransition)
            {
                TryConsumeChallengePoints();
            }
        }

        private void TryConsumeChallengePoints()
        {
            CompetitionManager.GetActiveCompetition().Done(competition =>
            {
                if (competition != null && competition.IsChallenge && competition.State == CompetitionStateType.Running && competition.HasUnconsumedPoints)
                {
                    ConsumeChallengePointsSignal.Dispatch();
                }
            });
        }
    }
}
