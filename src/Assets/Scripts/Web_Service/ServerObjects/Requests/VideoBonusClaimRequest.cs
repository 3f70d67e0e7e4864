/*
 * Request object that carries a retry count, a rewarded-video placement type and an optional
 * funnel step index on top of the base credentials. The constructor passes the credentials to
 * BasePlayerRequest and stores the rest in public settable properties.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    class VideoBonusClaimRequest : BasePlayerRequest
    {
        public VideoBonusClaimRequest(string secretKey, string sessionToken, string businessToken, int retryCount, RewardedVideoPlacementType placementType, int? OutOfSpinFunnelIndex = null)
            : base(secretKey, sessionToken, businessToken)
        {
            RetryCount = retryCount;
            PlacementType = placementType;
            // The last constructor argument is optional, so it stays null unless a caller passes
            // an index.
            OutOfSpinsFunnelStepIndex = OutOfSpinFunnelIndex;
        }

        public int RetryCount { get; set; }
        public int? OutOfSpinsFunnelStepIndex { get; set; }
        public RewardedVideoPlacementType PlacementType { get; set; }
    }
}
