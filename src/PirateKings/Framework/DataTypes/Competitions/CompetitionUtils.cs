/*
 * Static helpers that turn server leaderboard data into race-scene models.
 * GetRaceCompetitionPlayersData builds and ranks RacePlayerData from leaderboard positions, and
 * GetCurrentRacePlayerRank reads the local player's rank back out. The gift helpers map
 * leaderboard prizes to RaceValuableGift lists. The two sprite loaders return promises so callers
 * can wait for a player's pictures: the avatar promise is resolved at once, and the profile
 * promise after a download through the file cache.
 */
using System.Collections.Generic;
using System.Linq;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.DataTypes.Tournaments;
using RSG;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Competitions
{
    /// <summary>
    /// Turns the server's competition data into the race's players and prizes, and loads the
    /// players' pictures.
    /// </summary>
    public static class CompetitionUtils
    {
        /// <summary>
        /// Path prefix inside a Resources folder; the player's PirateAvatar value is appended to
        /// name the sprite.
        /// </summary>
        private const string AVATAR_IN_BUCKET_RESOURCES_PATH = "Race/AvatarInBucket/";

        public static void LogBadParameter(string parameterName)
        {
            Debugger.Log("Race analytics not sent, bad parameter: " + parameterName, Debugger.LogLevelType.Warn, LogEntryCategory.RaceCompetition);
        }

        /// <summary>
        /// The local player's rank, or -1 when the local player is not among them.
        /// </summary>
        public static long GetCurrentRacePlayerRank(List<RacePlayerData> players)
        {
            RacePlayerData localPlayer = players.FirstOrDefault(player => player.IsLocalPlayer);
            // Lists built by GetRaceCompetitionPlayersData rank from 1, so -1 never collides with
            // a real rank.
            return localPlayer == null ? -1 : localPlayer.Rank;
        }

        /// <summary>
        /// The prize of leaderboard position 0; empty when there is none.
        /// </summary>
        public static List<RaceValuableGift> GetRaceGrandPrize(CompetitionLeaderboard competitionData)
        {
            // The null-conditional chain makes a missing leaderboard or a missing prize list count
            // as empty instead of throwing.
            List<LeaderboardPositionPrize> prizes = competitionData?.Leaderboard?.LeaderBoardPositionPrize;
            return prizes.IsNullOrEmpty() || prizes[0] == null ? new List<RaceValuableGift>() : ToRaceGifts(prizes[0].GiftValuablesAmount);
        }

        public static List<RaceValuableGift> ToRaceGifts(List<CompetitionValuableGift> gifts)
        {
            if (gifts == null)
            {
                return new List<RaceValuableGift>();
            }
            // Each gift's type is mapped through ToRaceValuableType and its amount is copied; an
            // empty list gives an empty list.
            return gifts.Select(gift => new RaceValuableGift { Type = ToRaceValuableType(gift.Type), Amount = gift.Amount }).ToList();
        }

        /// <summary>
        /// The players ranked by score, best first, the local player with the given score. Null
        /// positions give null.
        /// </summary>
        public static List<RacePlayerData> GetRaceCompetitionPlayersData(List<CompetitionLeaderboardPosition> positions, int currentPlayerScore)
        {
            if (positions == null)
            {
                return null;
            }

            // Read once, before the projection, so every position is compared against the same id.
            string localPlayerId = LoginResponseContainer.LoginResponse?.PublicID;
            // The local player's score comes from the caller rather than the leaderboard, so
            // points earned since the leaderboard was fetched already count in the ordering. Other
            // scores are cast from the server value to int.
            List<RacePlayerData> players = positions.Select(position =>
            {
                bool isLocalPlayer = position.PlayerId == localPlayerId;
                return new RacePlayerData
                {
                    PlayerId = position.PlayerId,
                    Name = position.Name,
                    Score = isLocalPlayer ? currentPlayerScore : (int)position.Score,
                    IsLocalPlayer = isLocalPlayer,
                    PirateAvatar = position.PirateAvatar,
                    ProfilePictureUrl = position.ProfilePictureUrl
                };
            }).OrderByDescending(player => player.Score).ToList();

            // Ranks follow list order after the stable sort and start at 1, so ties get
            // consecutive ranks; for example, scores 50, 30, 30 give ranks 1, 2, 3.
            for (int i = 0; i < players.Count; i++)
            {
                players[i].Rank = i + 1;
            }
            return players;
        }

        public static IPromise LoadRacePlayerAvatarInBucketSprite(RacePlayerData player)
        {
            // Resources.Load runs synchronously and gives null when nothing is at the path, so the
            // returned promise is already resolved either way.
            player.AvatarInBucketSprite = Resources.Load<Sprite>(AVATAR_IN_BUCKET_RESOURCES_PATH + player.PirateAvatar);
            return Promise.Resolved();
        }

        /// <summary>
        /// A player without a picture, or whose picture does not download, keeps no sprite.
        /// </summary>
        public static IPromise LoadRacePlayerProfileSprite(RacePlayerData player)
        {
            if (string.IsNullOrEmpty(player.ProfilePictureUrl))
            {
                return Promise.Resolved();
            }

            Promise promise = new Promise();
            // The download runs as a coroutine on the shared coroutine service. The callback
            // resolves the promise on success and on failure, so callers waiting on it always
            // continue.
            JellyServiceLocator.CoroutineService.StartCoroutine(JellyServiceLocator.FileCacheManager.GetTexture(player.ProfilePictureUrl, (texture, success) =>
            {
                if (success)
                {
                    // The sprite covers the whole texture, with its pivot at the centre.
                    player.ProfileSprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
                promise.Resolve();
            }));
            return promise;
        }

        private static RaceValuableType ToRaceValuableType(TournamentGiftValuableType type)
        {
            switch (type)
            {
                case TournamentGiftValuableType.Spins:
                    return RaceValuableType.Spins;
                case TournamentGiftValuableType.Shield:
                    return RaceValuableType.Shield;
                case TournamentGiftValuableType.DailyCoins:
                    return RaceValuableType.DailyCoin;
                // Every other gift type maps to Cash.
                default:
                    return RaceValuableType.Cash;
            }
        }
    }
}
