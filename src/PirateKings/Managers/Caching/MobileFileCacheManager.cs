namespace PirateKings.Managers.Caching
{
    /// <summary>
    /// The cache of the mobile players: the desktop cache, kept in the folder that
    /// DesktopFileCacheManager picks for Android and iOS.
    /// </summary>
    public class MobileFileCacheManager : DesktopFileCacheManager
    {
    }
}
