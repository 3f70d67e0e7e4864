// Stand-in for the Unity engine's Application and platform enums (not the engine): answers as an Android player.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string version { get; set; } = "1.0.0";

        public static string identifier { get; set; } = "com.standin.game";

        public static int targetFrameRate { get; set; } = 30;

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get { return StandIn.Engine.PersistentDataPath; }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(StandIn.Engine.PersistentDataPath, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string loadedLevelName
        {
            get { return SceneManagement.SceneManager.GetActiveScene().name; }
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }

        public static void Quit()
        {
            // Only logs and raises a flag in this stub; Unity ends the player.
            Debug.Log("Application.Quit");
            StandIn.Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address in this stub; Unity opens it.
            Debug.Log("Application.OpenURL: " + url);
        }
    }
}
