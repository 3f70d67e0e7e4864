namespace PirateKings.Framework.DataTypes.MiniGames.Race
{
    /// <summary>
    /// The finished race whose prize is claimed: the player's rank and whether it happens while
    /// logging in.
    /// </summary>
    public class ClaimRaceCompetitionSignalParam
    {
        public int PlayerRank { get; set; }
        public bool IsOnLoginFlow { get; set; }
    }
}
