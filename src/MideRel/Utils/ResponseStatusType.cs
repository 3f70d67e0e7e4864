namespace MideRel.Utils
{
    /// <summary>
    /// How a server call ended.
    /// </summary>
    public enum ResponseStatusType
    {
        Success,
        Error,
        Timeout
    }
}
