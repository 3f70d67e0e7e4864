/// <summary>
/// Another player's island as it stands, for a visit.
/// </summary>
public class GetPlayerIslandResponse : BaseServerResponse
{
    public PlayerIslandImage Island;
}
