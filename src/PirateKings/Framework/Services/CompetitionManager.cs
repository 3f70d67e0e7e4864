/*
 * SetupActiveCompetition is the single place a competition is built from a server reply: it caches
 * the reply, replaces the competition and restarts the countdown for a running one.
 * GetActiveCompetitionFromServer feeds it and is the pending fetch that GetActiveCompetition hands
 * out in the meantime. Timer ticks write the remaining time back and raise TimerUpdate; the
 * timer's end marks the competition finished-not-claimed, raises Finished and queues the end
 * action. Claim and the Sync methods change the current competition in place and do nothing when
 * there is none.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Services.Timers;
using PirateKings.Framework.Signals.Competitions;
using PirateKings.Utils;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using PirateKings.Web_Service.ServerObjects.Responses;
using RSG;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// Keeps the player's active competition: restored from the cached reply or asked of the
    /// server, counted down, synced with the score and time the server reports, and claimed. A
    /// competition that finishes unclaimed queues its end for the wheel screen, once.
    /// </summary>
    public class CompetitionManager : ICompetitionManager
    {
        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ITimersService TimersService { get; set; }

        [Inject]
        public IWheelScreenActionsQueue WheelScreenActionsQueue { get; set; }

        [Inject]
        public ReturnCompetitionNavButtonSignal ReturnCompetitionNavButtonSignal { get; set; }

        /// <summary>
        /// Null when the last reply carried no competition id.
        /// </summary>
        private Competition _competition;
        /// <summary>
        /// Set while a server fetch is outstanding and cleared in its callback, whether the fetch
        /// succeeded or failed.
        /// </summary>
        private IPromise<Competition> _pendingFetch;
        /// <summary>
        /// Non-null only while a running competition is being counted down; DisposeTimer unhooks it
        /// and releases it.
        /// </summary>
        private ITimerObject _timer;

        public event Action<Competition> Finished;
        public event Action<double> TimerUpdate;
        public event Action<Competition> Claimed;
        public event Action<long> ScoreUpdate;

        public bool HasCompetition
        {
            get { return _competition != null; }
        }

        public void Initialize()
        {
            GetActiveCompetitionFromServer();
        }

        public void SetupActiveCompetition(GetActiveCompetitionResponse response)
        {
            // The reply is cached before anything else, even when it carries no competition.
            ContestsContainer.ActiveCompetitionResponse = response;
            // The old timer goes first, so a replaced competition never keeps ticking into the new
            // one.
            DisposeTimer();
            // Checked before _competition is replaced. If a non-running competition with this same
            // id was already held, its end was already dealt with. For example, a timer end queues
            // the end action and sets FinishedNotClaimed, so the next reply with that id finds
            // isEndQueued true and queues nothing.
            bool isEndQueued = _competition != null && _competition.Id == response.CompetitionId && _competition.State != CompetitionStateType.Running;
            _competition = string.IsNullOrEmpty(response.CompetitionId) ? null : CreateCompetition(response);
            if (_competition == null)
            {
                return;
            }

            if (_competition.State == CompetitionStateType.Running)
            {
                StartTimer(_competition.RemainingTimeInSec);
                // The nav button signal goes out only for a running competition.
                ReturnCompetitionNavButtonSignal.Dispatch(_competition);
            }
            else if (_competition.State == CompetitionStateType.FinishedNotClaimed && !isEndQueued)
            {
                QueueCompetitionEnd(_competition);
            }
        }

        public IPromise<Competition> GetActiveCompetitionFromServer()
        {
            var promise = new Promise<Competition>();
            _pendingFetch = promise;
            CkmClient.GetActiveCompetition(response =>
            {
                // Cleared before resolving, so handlers that call GetActiveCompetition get the new
                // competition directly instead of this promise.
                _pendingFetch = null;
                if (ServerResponseHandler.GetResult(response) != ServerResponseResult.Success)
                {
                    // On failure the current competition and its timer are left as they were.
                    promise.Reject(new Exception(LogFailure("GetActiveCompetition", response)));
                    return;
                }

                SetupActiveCompetition(response);
                // Resolves with null when the server reports no active competition.
                promise.Resolve(_competition);
            });
            return promise;
        }

        /// <summary>
        /// While the competition is being fetched, the fetch is what is returned.
        /// </summary>
        public IPromise<Competition> GetActiveCompetition()
        {
            // Two calls during one fetch get the same promise; with no fetch and no competition,
            // it resolves with null rather than rejecting.
            return _pendingFetch ?? Promise<Competition>.Resolved(_competition);
        }

        public IPromise<CompetitionLeaderboard> GetCompetitionData()
        {
            var promise = new Promise<CompetitionLeaderboard>();
            if (_competition == null)
            {
                // Rejects immediately without contacting the server.
                promise.Reject(new Exception("There is no active competition"));
                return promise;
            }

            CkmClient.GetCompetitionData(_competition.Id, response =>
            {
                if (ServerResponseHandler.GetResult(response) != ServerResponseResult.Success)
                {
                    promise.Reject(new Exception(LogFailure("GetCompetitionData", response)));
                    return;
                }
                promise.Resolve(response);
            });
            return promise;
        }

        /// <summary>
        /// The server grants the prize; the competition then holds it and counts as claimed.
        /// </summary>
        public IPromise Claim()
        {
            var promise = new Promise();
            // The competition is captured now, so a reply that arrives after
            // SetupActiveCompetition has replaced it still updates the one that was claimed.
            Competition competition = _competition;
            if (competition == null)
            {
                promise.Reject(new Exception("There is no competition to claim"));
                return promise;
            }

            CkmClient.ClaimCompetitionPrizes(competition.Id, response =>
            {
                if (ServerResponseHandler.GetResult(response) != ServerResponseResult.Success)
                {
                    promise.Reject(new Exception(LogFailure("ClaimCompetitionPrizes", response)));
                    return;
                }

                // The claim reply replaces the cached active competition reply.
                ContestsContainer.ActiveCompetitionResponse = response;
                competition.Prize = response.Prize;
                competition.State = CompetitionStateType.FinishedAndClaimed;
                Claimed.SafeInvoke(competition);
                promise.Resolve();
            });
            return promise;
        }

        /// <summary>
        /// A negative time leaves the countdown as it is.
        /// </summary>
        public void SyncTimer(long remainingSeconds)
        {
            // For example, 120 updates the competition, syncs or starts the timer and raises
            // TimerUpdate(120), while −1 does nothing.
            if (_competition == null || remainingSeconds < 0)
            {
                return;
            }

            _competition.RemainingTimeInSec = remainingSeconds;
            // An existing timer is corrected in place; only a running competition without a timer
            // gets a new one, so a finished competition is never restarted.
            if (_timer != null)
            {
                _timer.SyncTimer((ulong)remainingSeconds);
            }
            else if (_competition.State == CompetitionStateType.Running)
            {
                StartTimer(remainingSeconds);
            }
            // Raised for any non-negative value, even when no timer runs.
            TimerUpdate.SafeInvoke(remainingSeconds);
        }

        public void SyncScore(long score)
        {
            if (_competition == null)
            {
                return;
            }

            // Unlike the timer, the score is applied in every competition state.
            _competition.SetPlayerScore(score);
            ScoreUpdate.SafeInvoke(score);
        }

        public void SyncTournamentRank(int playerRank)
        {
            if (_competition != null)
            {
                // No event is raised for a rank change.
                _competition.PlayerRank = playerRank;
            }
        }

        public void Dispose()
        {
            DisposeTimer();
        }

        private static Competition CreateCompetition(GetActiveCompetitionResponse response)
        {
            // Current and previous player score both start at the reply's score.
            var competition = new Competition
            {
                Id = response.CompetitionId,
                Type = response.Type,
                State = response.State,
                AssetBundleId = response.AssetBundleId,
                AssetBundleVersion = response.AssetBundleVersion,
                RemainingTimeInSec = response.RemainingTimeInSec,
                ShowTimeBeforeCompetitionEndedInSec = response.ShowTimeBeforeCompetitionEndedInSec,
                CurrentPlayerScore = response.PlayerScore,
                PreviousPlayerScore = response.PlayerScore,
                RedirectActionType = response.RedirectActionType,
                ChallengeType = response.ChallengeType,
                ChallengeCurrentTierIndex = response.ChallengeCurrentTierIndex,
                ChallengeTierPrizes = response.ChallengeTierPrizes,
                Prize = response.Prize
            };
            competition.UpdateLeaderboardId(response.LeaderboardId);

            // Race fields are filled only for race competitions that carry race data; otherwise
            // they keep their defaults.
            if (response.Type == CompetitionType.Race && response.RaceData != null)
            {
                competition.RaceMinimumEntryScore = response.RaceData.MinimumEntryScore;
                competition.RaceData = CompetitionRaceClientData.CreateFromServerData(response.RaceData);
            }
            return competition;
        }

        private void StartTimer(long remainingSeconds)
        {
            // Negative seconds are clamped to zero before the unsigned cast, since −5 would
            // otherwise wrap to a huge count.
            _timer = TimersService.RunTimerFor((ulong)Math.Max(0L, remainingSeconds));
            _timer.Tick += OnTimerTick;
            _timer.Ended += OnTimerEnded;
        }

        private void OnTimerTick(ulong remainingSeconds)
        {
            // Relies on _competition being set, which holds because the timer is always disposed
            // before the competition is replaced.
            _competition.RemainingTimeInSec = (long)remainingSeconds;
            TimerUpdate.SafeInvoke(remainingSeconds);
        }

        private void OnTimerEnded()
        {
            Competition competition = _competition;
            DisposeTimer();
            // A competition that already left the running state, such as by a claim, is not
            // finished a second time.
            if (competition.State != CompetitionStateType.Running)
            {
                return;
            }

            competition.RemainingTimeInSec = 0;
            competition.State = CompetitionStateType.FinishedNotClaimed;
            Finished.SafeInvoke(competition);
            QueueCompetitionEnd(competition);
        }

        private void QueueCompetitionEnd(Competition competition)
        {
            ScreenActionType action = competition.IsChallenge ? ScreenActionType.ChallengeEnd
                : competition.IsTournament ? ScreenActionType.TournamentEnd : ScreenActionType.RaceCompetitionEnd;
            WheelScreenActionsQueue.QueueAction(action);
        }

        private void DisposeTimer()
        {
            if (_timer == null)
            {
                return;
            }

            _timer.Tick -= OnTimerTick;
            _timer.Ended -= OnTimerEnded;
            _timer.Dispose();
            _timer = null;
        }

        private static string LogFailure(string requestName, BaseServerResponse response)
        {
            // Yields text such as "GetActiveCompetition failed: <result> (<code>)", which is both
            // logged and returned for the promise's exception.
            string message = requestName + " failed: " + ServerResponseHandler.GetResult(response) + " (" + response.ErrorCode + ")";
            Debugger.Log(message, Debugger.LogLevelType.Error, LogEntryCategory.Competitions);
            return message;
        }
    }
}
