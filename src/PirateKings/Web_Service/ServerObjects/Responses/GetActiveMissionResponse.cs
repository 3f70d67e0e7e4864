namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The mission running now, its time left and the asset bundle of its visuals.
    /// </summary>
    public class GetActiveMissionResponse : BaseServerResponse
    {
        public string MissionId;
        public int RemainingTimeInSeconds;
        public string AssetBundleId;
        public int AssetBundleVersion;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && !string.IsNullOrEmpty(MissionId);
        }
    }
}
