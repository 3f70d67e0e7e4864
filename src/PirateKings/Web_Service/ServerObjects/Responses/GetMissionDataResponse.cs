namespace PirateKings.Web_Service.ServerObjects.Responses
{
    public class GetMissionDataResponse : BaseServerResponse
    {
    }
}
