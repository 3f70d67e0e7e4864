/// <summary>
/// The boards as the server sent them, best first, and where the player stands on them.
/// </summary>
public class LeaderboardData
{
    public SimplePlayer[] GlobalHighScores;
    public SimplePlayer[] FriendScores;
    public LeaderboardPosition LeaderboardPosition;
}
