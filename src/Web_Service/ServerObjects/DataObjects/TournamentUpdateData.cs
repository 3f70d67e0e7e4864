using PirateKings.Framework.DataTypes.Tournaments;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A tournament's standing after the action a reply reports, and the points that action earned.
    /// </summary>
    public class TournamentUpdateData
    {
        public string TournamentId;
        public string LeaderboardId;
        public long RemaningTimeInSec;
        public long Score;
        public TournamentActionName DetailedAction;
        public int EarnedPoints;
    }
}
