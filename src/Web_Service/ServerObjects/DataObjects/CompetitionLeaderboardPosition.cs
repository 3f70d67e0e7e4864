namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One player's standing in a competition, as the server sends it.
    /// </summary>
    public class CompetitionLeaderboardPosition
    {
        public string PlayerId;
        public string Name;
        public long Score;
        public string PirateAvatar;
        public string ProfilePictureUrl;
    }
}
