using System.Collections.Generic;
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// Sends one gift box to each of the friends named by their secret keys.
    /// </summary>
    public class SendGiftRequest : BasePlayerRequest
    {
        public SendGiftRequest(string secretKey, string sessionToken, string businessToken, string giftId, IList<string> friendIds)
            : base(secretKey, sessionToken, businessToken)
        {
            GiftId = giftId;
            FriendIds = friendIds;
        }

        public string GiftId { get; private set; }
        public IList<string> FriendIds { get; private set; }
    }
}
