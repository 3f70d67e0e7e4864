/*
 * Pairs a quest id with its integer progress value.
 */
namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    public class PirateQuestProgressInfo
    {
        public string QuestId;
        public int QuestProgress;
    }
}
