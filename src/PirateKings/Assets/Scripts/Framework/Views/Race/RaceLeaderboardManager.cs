using System;
using System.Collections.Generic;
using System.Linq;
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
    /// <summary>
    /// Puts the race's players on the leaderboard's five lanes: the local player in the middle
    /// lane, the two ranked just ahead above and the two just behind below. A lane's progress is
    /// its score against the leader's; before the race the local player waits at the start.
    /// </summary>
    public class RaceLeaderboardManager : IRaceLeaderboardManager
    {
        private const int NUMBER_OF_LANES = 5;
        private const int LOCAL_PLAYER_LANE = 2;

        [Inject]
        public IRaceLeaderboardView LeaderboardView { get; set; }

        private string[] _lanePlayerIds = new string[NUMBER_OF_LANES];

        public bool IsPreRace { get; private set; }

        public List<RacePlayerData> Players { get; private set; } = new List<RacePlayerData>();

        public void SetupPreRace(RaceLeaderboardData playerData)
        {
            IsPreRace = true;
            Players = playerData.Players ?? new List<RacePlayerData>();
            RacePlayerData localPlayer = Players.FirstOrDefault(player => player.IsLocalPlayer)
                ?? new RacePlayerData { IsLocalPlayer = true, Score = playerData.PlayerScore };
            LeaderboardView.SetupPreRace(ToLanes(new List<RacePlayerData> { localPlayer }), playerData.MinimumEntryScore);
        }

        public void SetupRace(RaceLeaderboardData playerData)
        {
            IsPreRace = false;
            Players = playerData.Players ?? new List<RacePlayerData>();
            LeaderboardView.SetupRace(ToLanes(Players));
        }

        /// <summary>
        /// When the lanes' players change, the lanes are set up again at the players' previous
        /// scores, then animated to the new ones.
        /// </summary>
        public IPromise UpdateRaceProgress(List<RacePlayerData> playersData)
        {
            string[] lanePlayerIds = _lanePlayerIds;
            RacePlayerViewData[] lanes = ToLanes(playersData);
            if (!lanePlayerIds.SequenceEqual(_lanePlayerIds))
            {
                LeaderboardView.SetupRace(ToLanes(playersData.Select(player => Players.Find(previous => previous.PlayerId == player.PlayerId) ?? player).ToList()));
            }
            Players = playersData;
            return LeaderboardView.UpdateRaceProgress(lanes);
        }

        public IPromise UpdatePreRaceProgress(int playerScore)
        {
            return LeaderboardView.UpdatePreRaceProgress(playerScore);
        }

        public IPromise AnimatePreRaceToRace(List<RacePlayerData> playersData)
        {
            IsPreRace = false;
            Players = playersData;
            return LeaderboardView.AnimatePreRaceToRace(ToLanes(playersData));
        }

        public void SetWinner(int winnerIndex)
        {
            LeaderboardView.SetWinner(winnerIndex);
        }

        /// <summary>
        /// A player on no lane leaves every wave inactive.
        /// </summary>
        public void SetWinnerByID(string playerID)
        {
            SetWinner(Array.IndexOf(_lanePlayerIds, playerID));
        }

        private RacePlayerViewData[] ToLanes(List<RacePlayerData> players)
        {
            var lanes = new RacePlayerViewData[NUMBER_OF_LANES];
            _lanePlayerIds = new string[NUMBER_OF_LANES];
            int localIndex = players.FindIndex(player => player.IsLocalPlayer);
            int firstIndex = localIndex < 0 ? 0 : localIndex - LOCAL_PLAYER_LANE;
            float leaderScore = Math.Max(1, players.Count == 0 ? 0 : players.Max(player => player.Score));

            for (int lane = 0; lane < NUMBER_OF_LANES; lane++)
            {
                int index = firstIndex + lane;
                if (index < 0 || index >= players.Count)
                {
                    continue;
                }

                RacePlayerData player = players[index];
                _lanePlayerIds[lane] = player.PlayerId;
                lanes[lane] = new RacePlayerViewData
                {
                    Score = player.Score,
                    NormalizedScore = IsPreRace ? 0f : player.Score / leaderScore,
                    ProfilePic = player.ProfileSprite,
                    AvatarinBucket = player.AvatarInBucketSprite
                };
            }
            return lanes;
        }
    }
}
