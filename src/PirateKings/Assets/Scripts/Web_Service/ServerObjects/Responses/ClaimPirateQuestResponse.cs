namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    public class ClaimPirateQuestResponse : BaseServerResponse
    {
    }
}
