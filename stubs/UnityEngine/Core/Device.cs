// Stand-in for the Unity engine's Screen, SystemInfo and Input (not the engine): a fixed portrait phone with no input but
// the keys the host presses (Engine.PressKey): such a key is down in the next frame run.
using System.Collections.Generic;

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

        private static readonly Dictionary<KeyCode, int> _keyDownFrames = new Dictionary<KeyCode, int>();

        public static bool GetKeyDown(KeyCode key)
        {
            return _keyDownFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
        }

        internal static void PressKey(KeyCode key)
        {
            _keyDownFrames[key] = Time.frameCount + 1;
        }

        internal static void ResetKeys()
        {
            _keyDownFrames.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
