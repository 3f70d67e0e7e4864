using UnityEngine;

namespace PirateKings.Managers.Helpers
{
    /// <summary>
    /// Which kind of player the game runs in: a WebGL build, or a Windows, macOS or Linux desktop player.
    /// </summary>
    public static class RuntimePlatformHelper
    {
        public static bool IsWeb
        {
            get { return Application.platform == RuntimePlatform.WebGLPlayer; }
        }

        public static bool IsDesktop
        {
            get
            {
                return Application.platform == RuntimePlatform.WindowsPlayer
                    || Application.platform == RuntimePlatform.OSXPlayer
                    || Application.platform == RuntimePlatform.LinuxPlayer;
            }
        }
    }
}
