/// <summary>
/// The server's answer to a claimed video bonus: the pirate avatar it rewards, if any.
/// </summary>
public class VideoBonusClaimResponse : BaseServerResponse
{
    public string PirateAvatarId;
    public int PirateAvatarVersion;
}
