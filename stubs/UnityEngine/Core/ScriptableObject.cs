// Stand-in for the Unity engine's ScriptableObject (not the engine): a data asset made with CreateInstance.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>
        /// An abstract type makes Activator throw here, while Unity logs a warning and returns
        /// null.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            return Create(type, null);
        }

        internal static ScriptableObject Create(Type type, string json)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            StandIn.Lifecycle.FillAssetFields(so);
            if (json != null)
            {
                JsonUtility.FromJsonOverwrite(json, so);
            }
            StandIn.Lifecycle.Call(so, "Awake");
            StandIn.Lifecycle.Call(so, "OnEnable");
            return so;
        }
    }
}
