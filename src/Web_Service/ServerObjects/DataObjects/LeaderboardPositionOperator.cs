/*
 * Comparison for leaderboard positions, with explicit values from 0 to 3.
 */
namespace Web_Service.ServerObjects.DataObjects
{
    public enum LeaderboardPositionOperator
    {
        Equal = 0,
        LesserThanOrEqual = 1,
        GreaterThanOrEqual = 2,
        Between = 3
    }
}
