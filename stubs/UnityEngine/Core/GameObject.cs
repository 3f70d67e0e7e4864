// Stand-in for the Unity engine's GameObject (not the engine): a named holder of components with a transform hierarchy.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly Transform _transform;
        internal bool _activeSelf = true;
        internal int _scene;
        internal bool _asset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            _name = name;
            // Every object gets a RectTransform in this stub, where Unity gives a plain Transform
            // to an object made this way.
            _transform = new RectTransform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Lifecycle.Register(this);
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_asset && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Active as a prefab asset's objects count among themselves: the asset is the root of its own hierarchy.
        /// </summary>
        private bool ActiveInPrefab
        {
            get { return _activeSelf && (_asset || _transform._parent == null || _transform._parent._gameObject.ActiveInPrefab); }
        }

        public Scene scene
        {
            get { return new Scene(_transform.root._gameObject._scene); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                Lifecycle.ChangeActivation(this, () => _activeSelf = value);
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Lifecycle.AddComponent(this, componentType, 0);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in _components)
            {
                if ((c.GetType().Name == type || c.GetType().FullName == type) && !c._destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (t._gameObject.activeInHierarchy)
                {
                    T c = t._gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        internal void Collect<T>(List<T> list, bool children, bool includeInactive)
        {
            if (!includeInactive && !ActiveInPrefab)
            {
                return;
            }
            foreach (Component c in _components)
            {
                if (c is T t && !c._destroyed)
                {
                    list.Add(t);
                }
            }
            if (children)
            {
                foreach (Transform child in _transform._children.ToArray())
                {
                    child._gameObject.Collect(list, true, includeInactive);
                }
            }
        }

        /// <summary>
        /// The options argument is ignored here. With RequireReceiver, Unity logs an error when no
        /// component has the method, but this stub stays silent.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour && !c._destroyed)
                {
                    Lifecycle.Call(c, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                foreach (GameObject root in Lifecycle.Roots())
                {
                    string[] parts = name.TrimStart('/').Split('/', 2);
                    if (root._name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = parts.Length > 1 ? root._transform.Find(parts[1]) : root._transform;
                        if (t != null && t._gameObject.activeInHierarchy)
                        {
                            return t._gameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject go in Lifecycle.All())
            {
                if (go._name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
