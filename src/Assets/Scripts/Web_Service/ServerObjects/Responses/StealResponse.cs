namespace Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The islands offered to steal from.
    /// </summary>
    public class StealResponse : BaseServerResponse
    {
        public SimplePlayer[] IslandIdentities;
    }
}
