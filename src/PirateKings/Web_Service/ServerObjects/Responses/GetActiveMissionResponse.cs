namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The mission running now and its time left.
    /// </summary>
    public class GetActiveMissionResponse : BaseServerResponse
    {
        public string MissionId;
        public int RemainingTimeInSeconds;
    }
}
