/*
 * Immutable result of hitting an item of a bomb strike mission target, built either from the
 * server's hit response or from mock values. The server path turns missing prize, balance and
 * progression data into empty defaults and rebuilds the bomb balance with the given capacity. In
 * both paths, mission completion comes from the target flag combined with the caller's
 * isLastTarget.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Web_Service.ServerObjects.Responses;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    /// <summary>
    /// The server's answer to a hit on a mission target item. The mission counts as completed when
    /// the target is completed and it is the mission's last target. A desync result carries the
    /// server's state for the client to adopt.
    /// </summary>
    public class BsMissionItemHitResult
    {
        public int CurrentHp { get; private set; }

        public bool IsDesync { get; private set; }

        public bool IsTargetCompleted { get; private set; }

        public bool IsMissionCompleted { get; private set; }

        public List<BombStrikePrizeData> Prizes { get; private set; }

        public BombStrikeBalanceData BombsBalance { get; private set; }

        public MissionTargetProgression TargetProgression { get; private set; }

        public static BsMissionItemHitResult CreateFromServerData(HitMissionBsTargetItemResponse response, int maxBombsAmount, bool isLastTarget, bool isClientDesync = false)
        {
            // Null prizes give an empty list; ConvertAll keeps the server order.
            var prizes = new List<BombStrikePrizeData>();
            if (response.Prizes != null)
            {
                prizes = response.Prizes.ConvertAll(prize => new BombStrikePrizeData(prize));
            }

            // A missing progression becomes a default server object, so the progression then
            // carries that object's default amounts instead of throwing.
            var progression = response.TargetProgression ?? new MissionTargetProgressionServerData();
            // IsDesync reflects only the caller's flag, not anything in the response.
            return new BsMissionItemHitResult
            {
                CurrentHp = response.LastUpdatedHealthPoints,
                IsDesync = isClientDesync,
                IsTargetCompleted = response.IsTargetCompleted,
                IsMissionCompleted = response.IsTargetCompleted && isLastTarget,
                Prizes = prizes,
                BombsBalance = new BombStrikeBalanceData(response.BombBalance ?? new List<BombBalanceServerData>(), maxBombsAmount),
                TargetProgression = new MissionTargetProgression(progression.CurrentAmount, progression.GoalAmount)
            };
        }

        public static BsMissionItemHitResult CreateFromMockData(int currentHp, List<BombStrikePrizeData> prizes, BombStrikeBalanceData bombsBalance, MissionTargetProgression targetProgression, bool isTargetHit, bool isLastTarget)
        {
            // Mock results never set IsDesync, so it stays false.
            return new BsMissionItemHitResult
            {
                CurrentHp = currentHp,
                IsTargetCompleted = isTargetHit,
                IsMissionCompleted = isTargetHit && isLastTarget,
                Prizes = prizes,
                BombsBalance = bombsBalance,
                TargetProgression = targetProgression
            };
        }
    }
}
