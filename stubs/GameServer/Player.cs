// The game server's stand-in (not the real server): one player's state, kept in memory while the stand-in runs.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class Player
    {
        public Player(int id)
        {
            SecretKey = "secret-" + id;
            PublicId = "player-" + id;
            MissionId = "mission-" + id;
            SpinDraws = new Random(id);
            Quests.Add(new Quest("Killer", id * 10 + 1, 3, 2));
            Quests.Add(new Quest("Robber", id * 10 + 2, 3, 2));
        }

        public string SecretKey { get; private set; }
        public string PublicId { get; private set; }
        public string SessionToken { get; set; }
        public string MissionId { get; set; }
        public string GdprComplianceVersion { get; set; }
        public long Cash { get; set; } = 500000;
        public int Spins { get; set; } = 50;
        public int Shields { get; set; } = 1;
        public int IslandLevel { get; set; } = 3;
        public int Stars { get; set; }
        public int Bombs { get; set; } = 10;
        public int RaceScore { get; set; }
        public int SpinsPlayed { get; set; }

        /// <summary>
        /// The draws that pick the slot each wheel spin lands on.
        /// </summary>
        public Random SpinDraws { get; }
        public int Actions { get; set; }
        public List<Quest> Quests { get; } = new List<Quest>();
        public List<BombStrikeItem> BombStrikeItems { get; } = new List<BombStrikeItem>();
        public JArray BombStrikePrizes { get; } = new JArray();

        /// <summary>
        /// Mini-games given and not played to their end, under the login fields that hand them back
        /// (MgpufData, MgapInfo, PinataData).
        /// </summary>
        public JObject PendingMiniGames { get; } = new JObject();

        /// <summary>
        /// The promotion the player holds (the login's PromotionalData); none by default.
        /// </summary>
        public JObject Promotion { get; set; }

        #region Missions

        /// <summary>
        /// The mission running now (its id is MissionId); null until the first mission call.
        /// </summary>
        public MissionState Mission { get; set; }

        #endregion

        #region Competitions

        public long CompetitionPoints { get; set; }
        public string ClaimedCompetitionId { get; set; }
        public int WinnersWheelBarIndex { get; set; }
        public int WinnersWheelTokens { get; set; }
        public List<JObject> News { get; } = new List<JObject>();

        #endregion

        #region Gameplay

        public const long TutorialReward = 100000;

        public bool TutorialRewardClaimed { get; set; }

        #endregion

        public JObject Meta()
        {
            return new JObject { ["SecretKey"] = SecretKey, ["PublicId"] = PublicId, ["Name"] = "Pirate " + PublicId, ["RankPoints"] = Stars, ["PirateAvatar"] = "avatar_default", ["PirateAvatarVer"] = 1 };
        }

        #region Attack

        /// <summary>
        /// The island's items, one for each of the client's IslandItemType (ships, animals).
        /// </summary>
        public int[] ItemLevels { get; } = { 3, 3 };
        public bool[] DamagedItems { get; } = new bool[2];
        public string AttackTargetKey { get; set; }

        /// <summary>
        /// The players who attacked this one, the latest first.
        /// </summary>
        public List<string> RevengeKeys { get; } = new List<string>();

        public JObject IslandImage()
        {
            JArray items = new JArray();
            for (int i = 0; i < ItemLevels.Length; i++)
            {
                items.Add(new JObject { ["IsDamaged"] = DamagedItems[i], ["Level"] = ItemLevels[i] });
            }
            return new JObject { ["Level"] = IslandLevel, ["Stars"] = Stars, ["Items"] = items };
        }

        #endregion

        public void Progress(string questType, int amount)
        {
            foreach (Quest quest in Quests)
            {
                if (quest.Type == questType && quest.QuestProgress < quest.QuestGoal)
                {
                    quest.QuestProgress += amount;
                }
            }
        }

        #region Friends and gifts

        public const int MaxShields = 3;

        public List<Player> Friends { get; } = new List<Player>();
        public List<Player> FriendRequests { get; } = new List<Player>();
        public List<JObject> Gifts { get; } = new List<JObject>();
        public HashSet<string> GiftsSentTo { get; } = new HashSet<string>();

        public string ShareCode
        {
            get { return "PK" + PublicId.Substring(PublicId.IndexOf('-') + 1); }
        }

        #endregion

        #region Collections

        public bool CollectionsTutorialCompleted { get; set; }
        public bool CollectionsTutorialCardsGranted { get; set; }
        public int CollectionCardsGranted { get; set; }
        public DateTime CollectionsAlbumEndsAt { get; set; } = DateTime.UtcNow.AddDays(7);
        public Dictionary<string, int> CollectionCards { get; } = new Dictionary<string, int>();
        public HashSet<string> NewCollectionCards { get; } = new HashSet<string>();
        public Dictionary<string, string> CollectionPrizeStates { get; } = new Dictionary<string, string>();

        public long CollectionsAlbumRemainingSeconds
        {
            get { return Math.Max(0, (long)(CollectionsAlbumEndsAt - DateTime.UtcNow).TotalSeconds); }
        }

        #endregion

        #region Powerups and avatars

        public const int PowerupDurationInSeconds = 3600;
        public const int DoubleHitCooldownInSeconds = 3600;

        public string Name { get; set; }
        public Dictionary<string, DateTime> PowerupEndsAt { get; } = new Dictionary<string, DateTime>();
        public bool IsMinersSpeedActive { get; set; }
        public bool IsDoubleHitActive { get; set; }
        public DateTime DoubleHitAvailableAt { get; set; }

        #endregion

        #region Completed islands' mine

        public const int MinersSpeedMultiplier = 2;
        public const int MineCapacityInHours = 3;

        public DateTime LastMineClaimAt { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// The cash an hour the islands below the current one dig: island n digs n times 10,000.
        /// </summary>
        public long MineCashRate
        {
            get { return 10000L * IslandLevel * (IslandLevel - 1) / 2; }
        }

        public long MineCashCapacity
        {
            get { return MineCashRate * MineCapacityInHours; }
        }

        /// <summary>
        /// The cash dug since the last claim, faster while the faster miners run, up to the capacity.
        /// </summary>
        public long MinedCash
        {
            get
            {
                int multiplier = IsMinersSpeedActive ? MinersSpeedMultiplier : 1;
                return Math.Min(MineCashCapacity, (long)(MineCashRate * multiplier * (DateTime.UtcNow - LastMineClaimAt).TotalHours));
            }
        }

        #endregion
    }

    public class Quest
    {
        public Quest(string type, int id, int goal, int packSize)
        {
            Type = type;
            QuestId = "quest-" + id;
            QuestGoal = goal;
            PackSize = packSize;
        }

        public string Type { get; private set; }
        public string QuestId { get; private set; }
        public int QuestGoal { get; private set; }
        public int QuestProgress { get; set; }

        /// <summary>
        /// The cards of the pack a claim grants besides the cash; 0 grants no pack.
        /// </summary>
        public int PackSize { get; private set; }

        public long RewardCash
        {
            get { return QuestGoal * 10000L; }
        }

        public JObject ToJson()
        {
            return new JObject { ["QuestId"] = QuestId, ["Type"] = Type, ["QuestGoal"] = QuestGoal, ["QuestProgress"] = QuestProgress, ["PackSize"] = PackSize, ["QuestReward"] = new JObject { ["RewardType"] = "Cash", ["Amount"] = RewardCash } };
        }
    }

    /// <summary>
    /// One item of the player's bomb strike map. A total time of 0 means it never leaves; otherwise
    /// it is gone once its time runs out.
    /// </summary>
    public class BombStrikeItem
    {
        public BombStrikeItem(int id, string type, string locationId, int maxHp, int totalTimeInSeconds)
        {
            Id = "bs-item-" + id;
            Type = type;
            LocationId = locationId;
            MaxHp = maxHp;
            CurrentHp = maxHp;
            TotalTimeInSeconds = totalTimeInSeconds;
            EndsAt = DateTime.UtcNow.AddSeconds(totalTimeInSeconds);
        }

        public string Id { get; private set; }
        public string Type { get; private set; }
        public string LocationId { get; private set; }
        public int MaxHp { get; private set; }
        public int CurrentHp { get; set; }
        public int TotalTimeInSeconds { get; private set; }
        public DateTime EndsAt { get; private set; }

        public int RemainingTimeInSeconds
        {
            get { return TotalTimeInSeconds == 0 ? 0 : Math.Max(0, (int)(EndsAt - DateTime.UtcNow).TotalSeconds); }
        }

        public bool IsStanding
        {
            get { return CurrentHp > 0 && (TotalTimeInSeconds == 0 || RemainingTimeInSeconds > 0); }
        }

        public JObject ToJson()
        {
            return new JObject
            {
                ["Id"] = Id, ["Type"] = Type, ["LocationId"] = LocationId, ["MaxHp"] = MaxHp, ["CurrentHp"] = CurrentHp,
                ["RemainingTimeInSeconds"] = RemainingTimeInSeconds, ["TotalTimeInSeconds"] = TotalTimeInSeconds
            };
        }
    }

    #region Missions

    /// <summary>
    /// One mission: its targets in order (a build-island target, a bomb strike map, a boss), the
    /// target being played, the prizes, and whether its completion was reported.
    /// </summary>
    public class MissionState
    {
        public static readonly string[] IslandItemTypes = { "Ships", "Animals" };

        public MissionState(string id, int durationInSeconds, int islandLevel)
        {
            Id = id;
            EndsAt = DateTime.UtcNow.AddSeconds(durationInSeconds);
            GrandPrize = Prizes(100000L * islandLevel, 25);
            Targets.Add(new MissionTargetState("BuildYourIsland", null, null, 2, Prizes(20000L * islandLevel, 0)));
            foreach (string itemType in IslandItemTypes)
            {
                Targets[0].Items.Add(new MissionItemState(itemType, itemType, 0, 0) { Prices = new JArray(10000L * islandLevel, 20000L * islandLevel, 30000L * islandLevel, 40000L * islandLevel, 50000L * islandLevel) });
            }
            Targets.Add(new MissionTargetState("BombStrike", "BombStrikeClassic", "None", 2, Prizes(50000L * islandLevel, 5)));
            Targets[1].Items.Add(new MissionItemState(id + "-tower", "Tower", 1, 100));
            Targets[1].Items.Add(new MissionItemState(id + "-fort", "BigFort", 2, 100));
            Targets.Add(new MissionTargetState("BombStrikeBoss", "None", "BigShip", 2, new JArray()));
            Targets[2].Items.Add(new MissionItemState(id + "-bow", "BigShip", 1, 100));
            Targets[2].Items.Add(new MissionItemState(id + "-stern", "BigShip", 2, 100));
        }

        public string Id { get; private set; }
        public DateTime EndsAt { get; set; }
        public int CurrentTargetIndex { get; set; }
        public bool IsReported { get; set; }
        public List<MissionTargetState> Targets { get; } = new List<MissionTargetState>();
        public JArray GrandPrize { get; private set; }

        public int RemainingTimeInSeconds
        {
            get { return Math.Max(0, (int)(EndsAt - DateTime.UtcNow).TotalSeconds); }
        }

        public bool IsCompleted
        {
            get { return CurrentTargetIndex >= Targets.Count; }
        }

        /// <summary>
        /// The player's countdown shows whole seconds and ends as it reaches 0, up to a second
        /// before the exact end; a mission in that last second counts as over.
        /// </summary>
        public bool IsOver
        {
            get { return IsReported || RemainingTimeInSeconds <= 1; }
        }

        public static JArray Prizes(long cash, int spins)
        {
            JArray prizes = new JArray();
            if (cash > 0)
            {
                prizes.Add(new JObject { ["Type"] = "Cash", ["Amount"] = cash });
            }
            if (spins > 0)
            {
                prizes.Add(new JObject { ["Type"] = "Spins", ["Amount"] = spins });
            }
            return prizes;
        }
    }

    /// <summary>
    /// One target: a bomb strike target's goal is to destroy its items, a build-island target's is
    /// to raise its items' levels by Goal in all.
    /// </summary>
    public class MissionTargetState
    {
        public MissionTargetState(string type, string mapType, string bossType, int goal, JArray prizes)
        {
            Type = type;
            MapType = mapType;
            BossType = bossType;
            Goal = goal;
            Prizes = prizes;
        }

        public string Type { get; private set; }
        public string MapType { get; private set; }
        public string BossType { get; private set; }
        public int Goal { get; private set; }
        public JArray Prizes { get; private set; }
        public List<MissionItemState> Items { get; } = new List<MissionItemState>();

        public bool IsBuildIsland
        {
            get { return Type == "BuildYourIsland"; }
        }

        public int Progress
        {
            get { return IsBuildIsland ? Items.Sum(item => item.Level) : Items.Count(item => item.CurrentHp == 0); }
        }

        public JObject Progression()
        {
            return new JObject { ["CurrentAmount"] = Math.Min(Progress, Goal), ["GoalAmount"] = Goal };
        }
    }

    /// <summary>
    /// A bomb strike item (with health) or an island item (with a level and the price of each level).
    /// </summary>
    public class MissionItemState
    {
        public MissionItemState(string id, string type, int locationId, int maxHp)
        {
            Id = id;
            Type = type;
            LocationId = locationId;
            MaxHp = maxHp;
            CurrentHp = maxHp;
        }

        public string Id { get; private set; }
        public string Type { get; private set; }
        public int LocationId { get; private set; }
        public int MaxHp { get; private set; }
        public int CurrentHp { get; set; }
        public int Level { get; set; }
        public JArray Prices { get; set; }
    }

    #endregion
}
