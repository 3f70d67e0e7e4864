/*
 * Request object that adds a mission id, a target index, an IslandItemType and an item level to
 * the base credentials. All four are assigned once in the constructor and have private setters.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class UpgradeIslandItemRequest : BasePlayerRequest
    {
        public UpgradeIslandItemRequest(string secretKey, string sessionToken, string businessToken, string missionId, int targetIndex, IslandItemType itemType, int itemLevel) : 
            base(secretKey, sessionToken, businessToken)
        {
            MissionId = missionId;
            TargetIndex = targetIndex;
            ItemType = itemType;
            ItemLevel = itemLevel;
        }

        public string MissionId { get; private set; }
        public int TargetIndex { get; private set; }
        public IslandItemType ItemType { get; private set; }
        public int ItemLevel { get; private set; }
    }
}
