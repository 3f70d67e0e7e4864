// Stand-in for the Unity engine's player loop (not the engine): the host runs frames, resets state and sets the stand-in's folders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        private static readonly List<Exception> _exceptions = new List<Exception>();
        private static readonly List<Func<bool>> _frameHooks = new List<Func<bool>>();

        private static string _persistentDataPath;
        private static string _resourcesRoot;

        public static float FrameStep { get; set; } = 1f / 30f;

        public static string PersistentDataPath
        {
            get
            {
                _persistentDataPath ??= Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = value;
                PlayerPrefs.Unload();
            }
        }

        public static string ResourcesRoot
        {
            get
            {
                if (_resourcesRoot == null)
                {
                    for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                    {
                        if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
                        {
                            _resourcesRoot = Path.Combine(dir.FullName, "src", "Resources");
                            break;
                        }
                    }
                }
                return _resourcesRoot;
            }
            set { _resourcesRoot = value; }
        }

        public static bool QuitRequested { get; internal set; }

        public static IReadOnlyList<Exception> Exceptions
        {
            get { return _exceptions; }
        }

        internal static void AddException(Exception e)
        {
            _exceptions.Add(e);
        }

        internal static void OnFrame(Func<bool> hook)
        {
            _frameHooks.Add(hook);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Step();
            }
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Step();
            }
            return condition();
        }

        /// <summary>
        /// The key is down (Input.GetKeyDown) in the next frame run, as a player's press would be.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        /// <summary>
        /// The player's finger goes down on the object: its pointer-down handlers run.
        /// </summary>
        public static void Press(GameObject target)
        {
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current) { pointerPress = target };
            // Only the target's own handlers run here. Unity's event system passes a pointer-down
            // up the parent chain to the first object that handles it.
            foreach (EventSystems.IPointerDownHandler handler in target.GetComponents<EventSystems.IPointerDownHandler>())
            {
                handler.OnPointerDown(data);
            }
        }

        /// <summary>
        /// The finger comes up on the pressed object: its pointer-up handlers run, then its click handlers.
        /// </summary>
        public static void Release(GameObject target)
        {
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current) { pointerPress = target };
            foreach (EventSystems.IPointerUpHandler handler in target.GetComponents<EventSystems.IPointerUpHandler>())
            {
                handler.OnPointerUp(data);
            }
            Click(target, data);
        }

        /// <summary>
        /// A player's tap on a world object, as the engine and its event system take it: only an active object with an
        /// enabled collider is hit; it gets OnMouseDown, and its click handlers (an EventTrigger, an interactable
        /// Button) the pointer click.
        /// </summary>
        public static void Tap(GameObject target)
        {
            Collider collider = target.GetComponent<Collider>();
            if (!target.activeInHierarchy || collider == null || !collider.enabled)
            {
                return;
            }
            target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            Click(target, new EventSystems.PointerEventData(EventSystems.EventSystem.current) { pointerPress = target });
        }

        private static void Click(GameObject target, EventSystems.PointerEventData data)
        {
            foreach (EventSystems.IPointerClickHandler handler in target.GetComponents<EventSystems.IPointerClickHandler>())
            {
                handler.OnPointerClick(data);
            }
        }

        public static void Step()
        {
            Time.frameCount++;
            Time._time += FrameStep * Time.timeScale;
            Time._unscaledTime += FrameStep;
            foreach (Func<bool> hook in _frameHooks.ToArray())
            {
                if (hook())
                {
                    _frameHooks.Remove(hook);
                }
            }
            MonoBehaviour[] behaviours = Lifecycle._behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b._started && b.isActiveAndEnabled && !b._destroyed)
                {
                    b._started = true;
                    Lifecycle.Call(b, "Start");
                }
            }
            // No FixedUpdate message is sent in this stub, unlike Unity's player loop, which calls
            // FixedUpdate on its fixed timestep before Update.
            Run(behaviours, "Update");
            Scheduler.RunInvokes();
            Scheduler.RunRoutines(false);
            Run(behaviours, "LateUpdate");
            Scheduler.RunRoutines(true);
            Lifecycle.ProcessDestroys();
        }

        private static void Run(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b._started && !b._destroyed && b.isActiveAndEnabled)
                {
                    Lifecycle.Call(b, message);
                }
            }
        }

        public static void Reset()
        {
            Lifecycle.Reset();
            Scheduler.Reset();
            SceneRegistry.Reset();
            _frameHooks.Clear();
            _exceptions.Clear();
            Time._time = 0;
            Time._unscaledTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            QuitRequested = false;
            PlayerPrefs.Unload();
            Resources.Clear();
            Input.ResetKeys();
        }
    }
}
