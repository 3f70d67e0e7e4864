/*
 * Facebook settings the connector needs; here only the application id.
 */
namespace MideRel.FacebookConnector.Utils
{
    public interface IJellyFacebookSettings
    {
        string AppId { get; }
    }
}
