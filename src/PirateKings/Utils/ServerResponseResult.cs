namespace PirateKings.Utils
{
    /// <summary>
    /// Success is 0, so an unset result reads as success.
    /// </summary>
    public enum ServerResponseResult
    {
        Success,
        InvalidResponse,
        ConnectionFailure,
        Desync
    }
}
