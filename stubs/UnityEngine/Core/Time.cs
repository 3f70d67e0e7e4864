// Stand-in for the Unity engine's Time (not the engine): advanced by a fixed step on each stand-in frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double _time;
        internal static double _unscaledTime;

        public static float deltaTime
        {
            get { return StandIn.Engine.FrameStep * timeScale; }
        }

        public static float timeScale { get; set; } = 1f;

        public static float time
        {
            get { return (float)_time; }
        }

        public static double timeAsDouble
        {
            get { return _time; }
        }

        public static float unscaledTime
        {
            get { return (float)_unscaledTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)_unscaledTime; }
        }

        public static int frameCount { get; internal set; }
    }
}
