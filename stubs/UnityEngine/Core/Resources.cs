// Stand-in for the Unity engine's Resources (not the engine): ScriptableObjects read from src/Resources/<path>.json, other assets blank.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();

        internal static void Clear()
        {
            _loaded.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
            {
                string file = StandIn.Engine.ResourcesRoot == null ? null : Path.Combine(StandIn.Engine.ResourcesRoot, path + ".json");
                if (file == null || !File.Exists(file))
                {
                    // Unity returns null here without logging; the stub also warns.
                    Debug.LogWarning("Resources.Load: no settings file for " + path + " (" + file + ")");
                    return null;
                }
                return FromFile(file, systemTypeInstance);
            }
            // Other types never give null: a blank object is made, whereas Unity returns null when
            // no asset exists at the path.
            Object asset;
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = new GameObject(Path.GetFileName(path));
                prefab._asset = true;
                StandIn.Lifecycle._objects.Remove(prefab);
                asset = systemTypeInstance == typeof(GameObject) ? prefab : prefab.AddComponent(systemTypeInstance);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            }
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = StandIn.Engine.ResourcesRoot == null ? null : Path.Combine(StandIn.Engine.ResourcesRoot, path);
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.json"))
                {
                    list.Add((T)FromFile(file, typeof(T)));
                }
            }
            return list.ToArray();
        }

        private static Object FromFile(string file, Type type)
        {
            if (_loaded.TryGetValue((file, type), out Object cached) && cached)
            {
                return cached;
            }
            ScriptableObject so = ScriptableObject.Create(type, File.ReadAllText(file));
            _loaded[(file, type)] = so;
            so.name = Path.GetFileNameWithoutExtension(file);
            return so;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is freed here and the operation is already done, unlike Unity.
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
