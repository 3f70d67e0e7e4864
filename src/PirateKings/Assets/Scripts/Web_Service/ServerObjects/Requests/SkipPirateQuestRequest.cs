/*
 * Request object that adds a quest id to the base credentials. The constructor assigns the id, and
 * its setter is private.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    public class SkipPirateQuestRequest : BasePlayerRequest
    {
        public SkipPirateQuestRequest(string secretKey, string sessionToken, string businessToken, string questId) : 
            base(secretKey, sessionToken, businessToken)
        {
            QuestId = questId;
        }

        public string QuestId { get; private set; }
    }
}
