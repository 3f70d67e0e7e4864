using Web_Service.ServerObjects.Responses;

namespace PirateKings.Utils
{
    /// <summary>
    /// OK is 0, so an unset result reads as success.
    /// </summary>
    public enum ServerResponseResult
    {
        OK,
        InvalidResponse,
        ConnectionFailure,
        Desync
    }
}
