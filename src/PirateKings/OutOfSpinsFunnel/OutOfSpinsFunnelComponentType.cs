/*
 * Numbering starts at 1, so the default value 0 has no member.
 */
namespace PirateKings.OutOfSpinsFunnel
{
    public enum OutOfSpinsFunnelComponentType
    {
        OutOfSpinInAppPurchase = 1,
        Invite = 2,
        FBConnect = 3,
        RewardedVideo = 4
    }
}
