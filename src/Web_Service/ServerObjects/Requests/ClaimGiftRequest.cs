/*
 * Builds the player request for claiming one gift, adding its GiftId to the secret key and two
 * tokens the base takes.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Web_Service.ServerObjects.Requests
{
    public class ClaimGiftRequest : BasePlayerRequest
    {
        public ClaimGiftRequest(string secretKey, string sessionToken, string businessToken, string giftId)
            : base(secretKey, sessionToken, businessToken)
        {
            GiftId = giftId;
        }

        public string GiftId { get; private set; }
    }
}
