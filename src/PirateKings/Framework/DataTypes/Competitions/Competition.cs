/*
 * Mutable client model of the active competition: identity and state, asset bundle, timers,
 * scores, challenge tiers, rank, prize and race data. Type decides which of the challenge and race
 * fields apply, and the Is properties compare against it. Scores move in two steps: SetPlayerScore
 * records the newest score, and ConsumeScore later brings PreviousPlayerScore up to it.
 */
using System.Collections.Generic;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Competitions
{
    /// <summary>
    /// The active competition (a tournament, a challenge or a race) as the client keeps it. Points
    /// earned stay unconsumed until ConsumeScore, when the counter has shown them. Prize is what
    /// the player won once it has finished.
    /// </summary>
    public class Competition
    {
        public string Id { get; set; }
        public CompetitionType Type { get; set; }
        public CompetitionStateType State { get; set; }
        /// <summary>
        /// The setter is private, so after construction only UpdateLeaderboardId changes it.
        /// </summary>
        public string LeaderboardId { get; private set; }
        public string AssetBundleId { get; set; }
        public int AssetBundleVersion { get; set; }
        public long RemainingTimeInSec { get; set; }
        public long ShowTimeBeforeCompetitionEndedInSec { get; set; }
        public long CurrentPlayerScore { get; set; }
        public long PreviousPlayerScore { get; set; }
        public ChallengeRedirectActionType RedirectActionType { get; set; }
        public ChallengeType ChallengeType { get; set; }
        public int ChallengeCurrentTierIndex { get; set; }
        public List<LeaderboardPositionPrize> ChallengeTierPrizes { get; set; }
        public int PlayerRank { get; set; }
        public CompetitionGiftInformation Prize { get; set; }
        public long RaceMinimumEntryScore { get; set; }
        public CompetitionRaceClientData RaceData { get; set; }

        public bool IsTournament
        {
            get { return Type == CompetitionType.Tournament; }
        }

        public bool IsChallenge
        {
            get { return Type == CompetitionType.Challenge; }
        }

        public bool IsRace
        {
            get { return Type == CompetitionType.Race; }
        }

        public bool HasUnconsumedPoints
        {
            // For example, current 120 and previous 100 give true; after ConsumeScore both are 120
            // and it gives false. A score that falls below the previous one also gives false.
            get { return CurrentPlayerScore > PreviousPlayerScore; }
        }

        public void UpdateLeaderboardId(string leaderboardId)
        {
            LeaderboardId = leaderboardId;
        }

        public void SetPlayerScore(long score)
        {
            CurrentPlayerScore = score;
        }

        public void ConsumeScore()
        {
            PreviousPlayerScore = CurrentPlayerScore;
        }
    }
}
