using PirateKings.Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's cash and the item and target state after an island item upgrade. On a desync
    /// the server sends its own state.
    /// </summary>
    public class UpgradeIslandItemResponse : BaseServerResponse
    {
        public long Cash;
        public UpgradeIslandItemServerData Data;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && Data != null && Data.TargetProgression != null;
        }
    }
}
