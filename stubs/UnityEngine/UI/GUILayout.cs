// Stand-in for the Unity engine's immediate-mode GUILayout (not the engine): nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static bool Button(string text) { return false; }
    }
}
