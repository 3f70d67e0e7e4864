using UnityEngine;

namespace PirateKings.Managers.Helpers
{
    /// <summary>
    /// The game ships as a mobile player only: no web build, and a Windows player counts as desktop.
    /// </summary>
    public static class RuntimePlatformHelper
    {
        public static bool IsWeb
        {
            get { return false; }
        }

        public static bool IsDesktop
        {
            get { return Application.platform == RuntimePlatform.WindowsPlayer; }
        }
    }
}
