/*
 * A gift claim's reply, with any collectibles the claim triggered.
 */
using PirateKings.Collections.Definitions;

namespace Web_Service.ServerObjects.Responses
{
    public class ClaimGiftResponse : BaseServerResponse
    {
        public CollectiblesTriggerData CollectiblesTriggerData;
    }
}
