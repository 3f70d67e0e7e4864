using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;

namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// A build-island target of a mission, with the player's cash.
    /// </summary>
    public class GetIslandTargetDataResponse : BaseServerResponse
    {
        public long Cash;
        public IslandTargetDataLite Data;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && Data != null && Data.IslandData != null && Data.IslandData.ItemsState != null
                   && Data.TargetProgression != null && Data.TargetDescription != null;
        }
    }
}
