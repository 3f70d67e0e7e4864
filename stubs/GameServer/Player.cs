// The game server's stand-in (not the real server): one player's state, kept in memory while the stand-in runs.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class Player
    {
        public const int ItemGoal = 5;

        public Player(int id)
        {
            SecretKey = "secret-" + id;
            PublicId = "player-" + id;
            MissionId = "mission-" + id;
            Quests.Add(new Quest("Killer", id * 10 + 1, 3));
            Quests.Add(new Quest("Robber", id * 10 + 2, 3));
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
        public int ItemLevel { get; set; }
        public int RaceScore { get; set; }
        public int Actions { get; set; }
        public List<Quest> Quests { get; } = new List<Quest>();
        public List<BombStrikeItem> BombStrikeItems { get; } = new List<BombStrikeItem>();
        public JArray BombStrikePrizes { get; } = new JArray();

        public JObject Meta()
        {
            return new JObject { ["SecretKey"] = SecretKey, ["PublicId"] = PublicId, ["Name"] = "Pirate " + PublicId, ["RankPoints"] = Stars, ["PirateAvatar"] = "avatar_default", ["PirateAvatarVer"] = 1 };
        }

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
    }

    public class Quest
    {
        public Quest(string type, int id, int goal)
        {
            Type = type;
            QuestId = "quest-" + id;
            QuestGoal = goal;
        }

        public string Type { get; private set; }
        public string QuestId { get; private set; }
        public int QuestGoal { get; private set; }
        public int QuestProgress { get; set; }

        public long RewardCash
        {
            get { return QuestGoal * 10000L; }
        }

        public JObject ToJson()
        {
            return new JObject { ["QuestId"] = QuestId, ["Type"] = Type, ["QuestGoal"] = QuestGoal, ["QuestProgress"] = QuestProgress, ["QuestReward"] = new JObject { ["RewardType"] = "Cash", ["Amount"] = RewardCash } };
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
}
