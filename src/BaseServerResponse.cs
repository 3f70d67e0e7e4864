using Newtonsoft.Json;

/// <summary>
/// Base of every server reply: the player's state after the call, news about them and the error
/// code. A reply that never arrived is a connection failure with no data.
/// </summary>
public class BaseServerResponse
{
    public PlayerState PlayerState;
    public PlayerIslandImage PlayerIslandImage;
    public NewsItem[] News;
    public ErrorCodeType ErrorCode;

    [JsonIgnore]
    public bool IsConnectionFailure { get; set; }

    [JsonIgnore]
    public bool IsValid
    {
        get { return !IsConnectionFailure && ErrorCode == ErrorCodeType.None; }
    }

    public virtual bool IsDataValid()
    {
        return IsValid;
    }
}
