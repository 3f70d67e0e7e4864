namespace PirateKings.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player's cash after an island item upgrade.
    /// </summary>
    public class UpgradeIslandItemResponse : BaseServerResponse
    {
        public long Cash;
    }
}
