namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// Whether the server could give the after-purchase reward.
    /// </summary>
    public enum MgapStatus
    {
        Success,
        RewardError
    }
}
