/*
 * Collections nav button states; Tutorial, being zero, is the default.
 */
namespace PirateKings.Collections.Data
{
    public enum CollectionsNavButtonState
    {
        Tutorial,
        Disabled,
        Locked,
        Available,
        OffSeason,
        ComingSoon
    };
}
