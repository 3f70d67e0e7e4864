using PirateKings.Framework.DataTypes.PirateQuests;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The quest that takes the skipped one's place.
    /// </summary>
    public class SkipPirateQuestResponse : BaseServerResponse
    {
        public PirateQuest NewQuest;
    }
}
