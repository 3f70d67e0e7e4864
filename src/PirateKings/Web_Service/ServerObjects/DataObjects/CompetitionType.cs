/*
 * Kinds of competition; None is 0, the default value.
 */
namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    public enum CompetitionType
    {
        None,
        Tournament,
        Challenge,
        Race
    }
}
