using PirateKings.Framework.DataTypes.PirateQuests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The quest that takes the claimed one's place, and the card packs the claim granted.
    /// </summary>
    public class ClaimPirateQuestResponse : BaseServerResponse
    {
        public PirateQuest NewQuest;
        public PirateKings.Collections.Definitions.CollectiblesTriggerData CollectiblesTriggerData;
    }
}
