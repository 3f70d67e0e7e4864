using PirateKings.Assets.Scripts.Framework.DataTypes.Store;

namespace PirateKings.Framework.DataTypes.PirateQuests
{
    /// <summary>
    /// A pirate quest as the server sends it: its goal, the player's progress and its reward
    /// (cards when PackSize is above 0).
    /// </summary>
    public class PirateQuest
    {
        public string QuestId { get; set; }
        public PirateQuestType Type { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int QuestGoal { get; set; }
        public int QuestProgress { get; set; }
        public PirateQuestValuableAmountData QuestReward { get; set; }
        public int PackSize { get; set; }

        public bool IsCompleted
        {
            get { return QuestProgress >= QuestGoal; }
        }
    }
}
