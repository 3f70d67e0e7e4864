/*
 * Competition lifecycle states, implicitly 0 to 3, with None as the default.
 */
namespace PirateKings.Framework.DataTypes.Competitions
{
    public enum CompetitionStateType
    {
        None,

        Running,

        FinishedNotClaimed,

        FinishedAndClaimed
    }
}
