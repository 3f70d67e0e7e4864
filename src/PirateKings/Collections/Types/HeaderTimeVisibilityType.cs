/*
 * Ways the header shows time; None is zero, so it is the default.
 */
namespace PirateKings.Collections.Types
{
    public enum HeaderTimeVisibilityType
    {
        None,
        Hidden,
        Date,
        Countdown
    }
}
