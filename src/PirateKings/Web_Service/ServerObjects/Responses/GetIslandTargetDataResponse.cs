namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// A build-island target of a mission, with the player's cash.
    /// </summary>
    public class GetIslandTargetDataResponse : BaseServerResponse
    {
        public long Cash;
    }
}
