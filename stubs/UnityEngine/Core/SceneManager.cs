// Stand-in for the Unity engine's SceneManager and Scene (not the engine): scenes are the host's registered builders.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly int _handle;

        internal Scene(int handle)
        {
            _handle = handle;
        }

        public int handle
        {
            get { return _handle; }
        }

        public int buildIndex
        {
            get { return IsValid() ? SceneRegistry._scenes[_handle].BuildIndex : -1; }
        }

        public string name
        {
            get { return IsValid() ? SceneRegistry._scenes[_handle].Name : null; }
        }

        public bool isLoaded
        {
            get { return IsValid() && SceneRegistry._scenes[_handle].IsLoaded; }
        }

        public bool IsValid()
        {
            return SceneRegistry._scenes.ContainsKey(_handle);
        }

        public GameObject[] GetRootGameObjects()
        {
            // The scene is not checked here, whereas Unity throws an ArgumentException when the
            // scene isn't loaded.
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Lifecycle.Roots())
            {
                if (go._scene == _handle)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a._handle == b._handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a._handle != b._handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s._handle == _handle;
        }

        public override int GetHashCode()
        {
            return _handle;
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static void ClearEvents()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void RaiseUnloaded(Scene scene)
        {
            sceneUnloaded?.Invoke(scene);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(SceneRegistry.ActiveHandle);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (int h in SceneRegistry._loaded)
            {
                if (SceneRegistry._scenes[h].BuildIndex == buildIndex)
                {
                    return new Scene(h);
                }
            }
            return default(Scene);
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (int h in SceneRegistry._loaded)
            {
                // Only an exact name matches here, whereas Unity also accepts the scene's path.
                if (SceneRegistry._scenes[h].Name == name)
                {
                    return new Scene(h);
                }
            }
            return default(Scene);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneRegistry.Load(sceneBuildIndex, mode);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneRegistry.Load(SceneRegistry.IndexOf(sceneName), mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return SceneRegistry.Load(sceneBuildIndex, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return SceneRegistry.Load(SceneRegistry.IndexOf(sceneName), mode);
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            return SceneRegistry.Unload(GetSceneByBuildIndex(sceneBuildIndex).handle);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return SceneRegistry.Unload(GetSceneByName(sceneName).handle);
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            return SceneRegistry.Unload(scene.handle);
        }
    }
}
