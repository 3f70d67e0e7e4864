/*
 * Builds the data of one bomb strike mission target, either from the server's target response or
 * from mock data, and is serialized with Json.NET through its JsonProperty members. Both factories
 * set the inherited mission fields, the map and boss types, the progression, the bomb balance and
 * the damage table, and then add one item entry per source item.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.ScriptableObjectTypes;
using PirateKings.Web_Service.ServerObjects.Responses;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    /// <summary>
    /// A bomb strike target of a mission: its map or boss, its items, the player's bombs, each
    /// bomb's damage and the progress toward the target's goal. An item type the client does not
    /// know becomes Unknown.
    /// </summary>
    public class BsMissionTargetData : MissionTargetDataBase
    {
        /// <summary>
        /// JsonProperty lets Json.NET read and write this private field and the private setters
        /// below, so a serialized target keeps its damage table.
        /// </summary>
        [JsonProperty]
        private Dictionary<BombType, int> _bombsDamagePoints = new Dictionary<BombType, int>();

        [JsonProperty]
        public BsTargetMapType BombStrikeMapType { get; private set; }

        [JsonProperty]
        public BsBossType BossType { get; private set; }

        [JsonProperty]
        public List<BsMissionTargetItemData> ItemsData { get; private set; }

        [JsonProperty]
        public MissionTargetProgression TargetProgression { get; private set; }

        [JsonProperty]
        public BombStrikeBalanceData BombsBalanceData { get; private set; }

        /// <summary>
        /// 0 for a bomb type the target names no damage for.
        /// </summary>
        public int GetBombDamagePoints(BombType bombType)
        {
            int damagePoints;
            // For example, a table holding only Regular gives 0 for every other type.
            return _bombsDamagePoints.TryGetValue(bombType, out damagePoints) ? damagePoints : 0;
        }

        public static BsMissionTargetData CreateFromServerData(string missionId, int targetIndex, int maxBombsAmount, GetMissionBsTargetResponse response)
        {
            // Data, its TargetProgression, BombsDamagePoints and Items, and the response's
            // BombsBalance are used without defaults, so each must be present.
            var serverData = response.Data;
            // The damage table is copied into a new dictionary, so later changes to the server
            // object do not affect this target.
            var data = new BsMissionTargetData
            {
                MissionId = missionId,
                TargetIndex = targetIndex,
                EconomyId = serverData.TargetEconomyId,
                EconomyName = serverData.TargetEconomyName,
                BombStrikeMapType = serverData.MapType,
                BossType = serverData.BossType,
                ItemsData = new List<BsMissionTargetItemData>(),
                TargetProgression = new MissionTargetProgression(serverData.TargetProgression.CurrentAmount, serverData.TargetProgression.GoalAmount),
                BombsBalanceData = new BombStrikeBalanceData(response.BombsBalance, maxBombsAmount),
                TargetDescriptionData = MissionTargetDescriptionData.CreateFromServerData(serverData.TargetDescription),
                _bombsDamagePoints = new Dictionary<BombType, int>(serverData.BombsDamagePoints)
            };

            foreach (var item in serverData.Items)
            {
                // Enum.IsDefined checks the value against BsTargetItemType's declared members;
                // without it, an undeclared number would be stored as an enum value with no name.
                var itemType = Enum.IsDefined(typeof(BsTargetItemType), item.Type) ? item.Type : BsTargetItemType.Unknown;
                data.ItemsData.Add(new BsMissionTargetItemData(item.Id, itemType, item.LocationId, item.MaxHp, item.CurrentHp));
            }

            return data;
        }

        /// <summary>
        /// Every mock item starts at full health; the goal is to destroy them all.
        /// </summary>
        public static BsMissionTargetData CreateFromMockData(string missionId, int targetIndex, int maxBombsAmount, MissionMockData missionMockData)
        {
            // Missing mock items give an empty array, so the goal becomes 0 and no items are
            // added.
            var mockItems = missionMockData.TargetItems ?? new MissionMockData.MockTargetItem[0];
            // The mock stock is a single Regular entry filled to the maximum.
            var bombsBalance = new List<BombBalanceServerData> { new BombBalanceServerData { Type = BombType.Regular, Amount = maxBombsAmount } };
            var data = new BsMissionTargetData
            {
                MissionId = missionId,
                TargetIndex = targetIndex,
                EconomyName = missionMockData.MissionTitle,
                BombStrikeMapType = missionMockData.TargetMapType,
                BossType = missionMockData.TargetBossType,
                ItemsData = new List<BsMissionTargetItemData>(),
                TargetProgression = new MissionTargetProgression(0, mockItems.Length),
                BombsBalanceData = new BombStrikeBalanceData(bombsBalance, maxBombsAmount),
                TargetDescriptionData = MissionTargetDescriptionData.CreateFromMockData(missionMockData)
            };
            // Only Regular bombs get damage in mock data; every other type answers 0 from
            // GetBombDamagePoints.
            data._bombsDamagePoints[BombType.Regular] = missionMockData.BombDamagePoints;

            foreach (var item in mockItems)
            {
                data.ItemsData.Add(new BsMissionTargetItemData(item.Id, item.Type, item.LocationId, item.MaxHp, item.MaxHp));
            }

            return data;
        }
    }
}
