/// <summary>
/// The player's zero-based rank on the global and the friends board.
/// </summary>
public class LeaderboardPosition
{
    public int GlobalPosition;
    public int FriendsPosition;
}
