/*
 * Challenge lifecycle in the same member order as CompetitionStateType, with None first as the
 * default.
 */
namespace PirateKings.Framework.DataTypes.Challenges
{
    public enum ChallengeStateType
    {
        None,

        Running,

        FinishedNotClaimed,

        FinishedAndClaimed
    }
}
