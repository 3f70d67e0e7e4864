// Stand-in for the Unity engine's Screen, SystemInfo and Input (not the engine): a fixed portrait phone with no input.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;

        public static float dpi { get; set; } = 420f;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";

        public static string deviceModel { get; set; } = "StandIn Phone";

        public static string operatingSystem { get; set; } = "Android OS 13 / API-33";
    }

    public static class Input
    {
        public static bool anyKey
        {
            get { return false; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }
    }
}
