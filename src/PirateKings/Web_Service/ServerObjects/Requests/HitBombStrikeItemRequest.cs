/*
 * Player request for hitting a bomb strike item. The three tokens go to the base request, and the
 * item id, hp and bomb type become read-only properties set once in the constructor.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;

namespace PirateKings.Web_Service.ServerObjects.Requests
{
    public class HitBombStrikeItemRequest : BasePlayerRequest
    {
        /// <summary>
        /// The hp is the item's health as the client last knew it.
        /// </summary>
        public HitBombStrikeItemRequest(string secretKey, string sessionToken, string businessToken, string itemId, int hp, BombType bombType) :
            base(secretKey, sessionToken, businessToken)
        {
            ItemId = itemId;
            LastUpdatedHP = hp;
            BombType = bombType;
        }

        public string ItemId { get; private set; }
        public int LastUpdatedHP { get; private set; }
        public BombType BombType { get; private set; }
    }
}
