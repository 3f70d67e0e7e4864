/*
 * Request object for hitting an item in a mission target. It adds the mission id, target index,
 * item id, a hit-point value, a BombType and a bomb count to the base credentials. All of them are
 * set once in the constructor and have private setters.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class HitMissionBsTargetItemRequest : BasePlayerRequest
    {
        public HitMissionBsTargetItemRequest(string secretKey, string sessionToken, string businessToken, string missionId, int targetIndex, string itemId, int hp, BombType bombType, int bombsAmount) : 
            base(secretKey, sessionToken, businessToken)
        {
            MissionId = missionId;
            TargetIndex = targetIndex;
            ItemId = itemId;
            // The hp parameter is stored under the name LastUpdatedHP.
            LastUpdatedHP = hp;
            BombType = bombType;
            BombsAmount = bombsAmount;
        }

        public string MissionId { get; private set; }
        public int TargetIndex { get; private set; }
        public string ItemId { get; private set; }
        public int LastUpdatedHP { get; private set; }
        public BombType BombType { get; private set; }
        public int BombsAmount { get; private set; }
    }
}
