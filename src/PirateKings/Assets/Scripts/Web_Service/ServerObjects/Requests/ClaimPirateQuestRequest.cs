using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class ClaimPirateQuestRequest : BasePlayerRequest
    {
        /// <summary>
        /// Claims the reward of one completed quest, given by its id.
        /// </summary>
        public ClaimPirateQuestRequest(string secretKey, string sessionToken, string businessToken, string questId) :
            base(secretKey, sessionToken, businessToken)
        {
            QuestId = questId;
        }

        public string QuestId { get; private set; }
    }
}
