// Stand-in for the Unity engine's scene loading (not the engine): the host registers a builder per build index; loads run on later frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Scenes
    {
        public static void Register(int index, string name, Action build)
        {
            SceneRegistry._builders[index] = (name, build);
        }

        /// <summary>
        /// Sets a serialized field as the scene file would hold it (a scene builder's own data).
        /// </summary>
        public static void SetField(Object target, string field, object value)
        {
            Lifecycle.SerializedField(target.GetType(), field).SetValue(target, value);
        }

        /// <summary>
        /// A state of the animator's controller as the controller file holds it: the trigger that leads to it (null: only
        /// Play enters it), how long it lasts, and its clip's events, each a method sent by name at its time into the
        /// clip to the components on the animator's GameObject. The state ends when its time is up.
        /// </summary>
        public static void AddAnimatorState(Animator animator, string trigger, string state, float seconds, params (float time, string method)[] events)
        {
            int hash = Animator.StringToHash(state);
            if (trigger != null)
            {
                animator.runtimeAnimatorController._triggers[Animator.StringToHash(trigger)] = hash;
            }
            animator.runtimeAnimatorController._states[hash] = new AnimatorClip { Length = seconds, Events = events.OrderBy(e => e.time).ToArray() };
        }

        /// <summary>
        /// The object is a prefab that the scene file refers to (a template that code instantiates), not a scene object:
        /// it never awakes or shows, while its copies do. Mark it before its components are added.
        /// </summary>
        public static void AsPrefab(GameObject gameObject)
        {
            gameObject._asset = true;
        }

        /// <summary>
        /// A listener as the scene file wires it (a persistent listener): unlike one that the game's code adds at run
        /// time, an instantiated copy gets it.
        /// </summary>
        public static void AddPersistentListener<TAction>(this Events.UnityEventBase<TAction> unityEvent, TAction call) where TAction : Delegate
        {
            unityEvent.AddPersistent(call);
        }

        /// <summary>
        /// A behaviour on one of the controller's states: it is told when the animator enters and leaves that state only.
        /// </summary>
        public static void AddStateBehaviour(Animator animator, string state, StateMachineBehaviour behaviour)
        {
            animator.runtimeAnimatorController._behaviours.Add((Animator.StringToHash(state), behaviour));
        }

        /// <summary>
        /// The transition at a state's end: once its time is up the animator goes on to the next state.
        /// </summary>
        public static void AddAnimatorTransition(Animator animator, string state, string next)
        {
            animator.runtimeAnimatorController._states[Animator.StringToHash(state)].Next = Animator.StringToHash(next);
        }

        /// <summary>
        /// The controller's default state, entered when the animator is enabled.
        /// </summary>
        public static void SetAnimatorDefaultState(Animator animator, string state)
        {
            animator.runtimeAnimatorController._defaultState = Animator.StringToHash(state);
        }

        /// <summary>
        /// A transition of the controller: from the state <paramref name="from"/> (null: any state) to <paramref name="to"/>
        /// as the bool parameter is set to <paramref name="value"/>.
        /// </summary>
        public static void AddAnimatorTransition(Animator animator, string from, string parameter, bool value, string to)
        {
            animator.runtimeAnimatorController._transitions.Add((from == null ? 0 : Animator.StringToHash(from), Animator.StringToHash(parameter), value, Animator.StringToHash(to)));
        }
    }

    internal static class SceneRegistry
    {
        internal sealed class Data
        {
            internal int BuildIndex;
            internal string Name;
            internal bool IsLoaded;
        }

        internal const int InitialHandle = 1;
        internal const int DontDestroyHandle = 2;
        internal static readonly Dictionary<int, (string name, Action build)> _builders = new Dictionary<int, (string, Action)>();
        internal static readonly Dictionary<int, Data> _scenes = new Dictionary<int, Data>();
        internal static readonly List<int> _loaded = new List<int>();
        private static int _nextHandle;
        private static int _building;
        internal static int ActiveHandle;

        static SceneRegistry()
        {
            Reset();
        }

        internal static int CurrentHandle
        {
            get { return _building != 0 ? _building : ActiveHandle; }
        }

        internal static void Reset()
        {
            _scenes.Clear();
            _loaded.Clear();
            _scenes[InitialHandle] = new Data { BuildIndex = -1, Name = "", IsLoaded = true };
            _scenes[DontDestroyHandle] = new Data { BuildIndex = -1, Name = "DontDestroyOnLoad", IsLoaded = true };
            _loaded.Add(InitialHandle);
            _nextHandle = 3;
            _building = 0;
            ActiveHandle = InitialHandle;
            SceneManager.ClearEvents();
        }

        internal static int IndexOf(string name)
        {
            foreach (KeyValuePair<int, (string name, Action build)> pair in _builders)
            {
                if (pair.Value.name == name || pair.Value.name.EndsWith("/" + name))
                {
                    return pair.Key;
                }
            }
            return -1;
        }

        internal static AsyncOperation Load(int buildIndex, LoadSceneMode mode)
        {
            if (!_builders.ContainsKey(buildIndex))
            {
                Debug.LogError("Scene " + buildIndex + " couldn't be loaded: it is not registered with UnityEngine.StandIn.Scenes");
                return null;
            }
            AsyncOperation op = new AsyncOperation { _progress = 0.9f };
            Engine.OnFrame(() =>
            {
                if (!op.allowSceneActivation)
                {
                    return false;
                }
                LoadNow(buildIndex, mode);
                op.Complete();
                return true;
            });
            return op;
        }

        internal static void LoadNow(int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in new List<GameObject>(Lifecycle.Roots()))
                {
                    if (root._scene != DontDestroyHandle)
                    {
                        Lifecycle.DestroyNow(root);
                    }
                }
                foreach (int h in _loaded.ToArray())
                {
                    MarkUnloaded(h);
                }
            }
            int handle = _nextHandle++;
            _scenes[handle] = new Data { BuildIndex = buildIndex, Name = _builders[buildIndex].name, IsLoaded = true };
            _loaded.Add(handle);
            if (mode == LoadSceneMode.Single)
            {
                ActiveHandle = handle;
            }
            int previous = _building;
            _building = handle;
            try
            {
                _builders[buildIndex].build();
            }
            finally
            {
                _building = previous;
            }
            SceneManager.RaiseLoaded(new Scene(handle), mode);
        }

        internal static AsyncOperation Unload(int handle)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.OnFrame(() =>
            {
                foreach (GameObject root in new List<GameObject>(Lifecycle.Roots()))
                {
                    if (root._scene == handle)
                    {
                        Lifecycle.DestroyNow(root);
                    }
                }
                MarkUnloaded(handle);
                op.Complete();
                return true;
            });
            return op;
        }

        private static void MarkUnloaded(int handle)
        {
            if (_loaded.Remove(handle))
            {
                _scenes[handle].IsLoaded = false;
                if (_scenes[handle].BuildIndex >= 0)
                {
                    SceneManager.RaiseUnloaded(new Scene(handle));
                }
            }
        }
    }
}
