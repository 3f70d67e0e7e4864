/*
 * Reply to GetLanguage; it adds no fields to the base response.
 */
namespace Assets.Scripts.Web_Service.ServerObjects.Responses
{
    public class GetLanguageResponse : BaseServerResponse
    {
    }
}
