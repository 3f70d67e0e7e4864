/*
 * Tracks the active competition. Events report finishing, claiming, timer and score changes, and
 * the Sync methods feed in remaining seconds, score and rank. Queries and Claim return promises.
 * As an IDisposable, an instance can be released with Dispose.
 */
using System;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Web_Service.ServerObjects.Responses;
using RSG;

namespace PirateKings.Framework.Services
{
    public interface ICompetitionManager : IDisposable
    {
        event Action<Competition> Finished;
        event Action<double> TimerUpdate;
        event Action<Competition> Claimed;
        event Action<long> ScoreUpdate;

        bool HasCompetition { get; }

        void Initialize();
        void SetupActiveCompetition(GetActiveCompetitionResponse response);
        IPromise<Competition> GetActiveCompetitionFromServer();
        IPromise<Competition> GetActiveCompetition();
        IPromise<CompetitionLeaderboard> GetCompetitionData();
        IPromise Claim();

        void SyncTimer(long remainingSeconds);
        void SyncScore(long score);
        void SyncTournamentRank(int playerRank);
    }
}
