/*
 * Album timeline states; None is zero, so it is the default value.
 */
namespace PirateKings.Collections.Types
{
    public enum AlbumStateType
    {
        None = 0,
        Passed = 1,
        Current = 2,
        Upcoming = 3
    }
}
