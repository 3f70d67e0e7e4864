// Stand-in for the Unity engine's object registry and message calls (not the engine): components, activation, destroy, instantiate, placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    internal interface IListenerHolder
    {
        object Copy(Func<object, object> remap);
    }

    internal static class Lifecycle
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<(Object target, double at)> _pendingDestroy = new List<(Object, double)>();

        internal static void Register(GameObject go)
        {
            go._scene = SceneRegistry.CurrentHandle;
            _objects.Add(go);
        }

        internal static GameObject[] All()
        {
            return _objects.ToArray();
        }

        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in All())
            {
                if (go._transform._parent == null && !go._destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in All())
            {
                if (go._destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c._destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        private static MethodInfo Method(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Members))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0))
                        {
                            found = m;
                        }
                    }
                }
                _methods[(type, name)] = found;
            }
            return found;
        }

        internal static object Call(object target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
            {
                return null;
            }
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target is MonoBehaviour mb && (name == "Start" || name == "OnEnable" || name == "Awake"))
                {
                    Scheduler.Start(mb, routine, null);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static Component AddComponent(GameObject go, Type type, int depth)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return go._transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type t in req.Types)
                {
                    if (t != null && go.GetComponent(t) == null)
                    {
                        AddComponent(go, t, depth);
                    }
                }
            }
            // DisallowMultipleComponent is not checked here, so a second component of such a type
            // is added, unlike Unity, which refuses it.
            Component c = Create(go, Concrete(type));
            FillFields(c, depth);
            if (go.activeInHierarchy)
            {
                Wake(c);
            }
            return c;
        }

        private static Type Concrete(Type type)
        {
            if (type.IsAbstract && type.Assembly == typeof(Object).Assembly)
            {
                foreach (Type t in type.Assembly.GetTypes())
                {
                    if (!t.IsAbstract && type.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        return t;
                    }
                }
            }
            return type;
        }

        private static Component Create(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            if (c is MonoBehaviour mb)
            {
                _behaviours.Add(mb);
            }
            return c;
        }

        private static void Wake(Component c)
        {
            if (!c._awoken)
            {
                c._awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b._enabled && !c._destroyed && c._gameObject.activeInHierarchy)
            {
                Call(c, "OnEnable");
            }
        }

        internal static FieldInfo SerializedField(Type type, string name)
        {
            return Array.Find(Serialized(type), f => f.Name == name) ?? throw new ArgumentException(type.Name + " has no serialized field " + name);
        }

        private static FieldInfo[] Serialized(Type type)
        {
            if (!_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Members))
                    {
                        if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                _fields[type] = fields;
            }
            return fields;
        }

        internal static void FillAssetFields(Object asset)
        {
            foreach (FieldInfo f in Serialized(asset.GetType()))
            {
                if (f.GetValue(asset) == null && !typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject))
                {
                    object blank = Blank(f.FieldType);
                    if (blank != null)
                    {
                        f.SetValue(asset, blank);
                    }
                }
            }
        }

        private static void FillFields(Component c, int depth)
        {
            foreach (FieldInfo f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                Type ft = f.FieldType;
                object value = null;
                if (typeof(Component).IsAssignableFrom(ft) || ft == typeof(GameObject))
                {
                    if (depth < 3 && (!ft.IsAbstract || ft.Assembly == typeof(Object).Assembly))
                    {
                        // An unassigned Component or GameObject field gets a new child object
                        // here, up to three levels deep. Unity's AddComponent leaves such a
                        // reference null.
                        GameObject child = new GameObject(f.Name.TrimStart('_'));
                        child._asset = IsTemplate(f.Name);
                        child._transform.SetParent(c._gameObject._transform, false);
                        value = ft == typeof(GameObject) ? child : AddComponent(child, ft, depth + 1);
                    }
                }
                else
                {
                    value = Blank(ft);
                }
                if (value != null)
                {
                    f.SetValue(c, value);
                }
            }
        }

        /// <summary>
        /// A field that the scene file fills with a prefab (a template that code instantiates) gets a placeholder that,
        /// like the asset, never awakes or shows, while its copies do.
        /// </summary>
        private static bool IsTemplate(string field)
        {
            return field.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || field.IndexOf("template", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static object Blank(Type ft)
        {
            if (ft.IsArray)
            {
                return Array.CreateInstance(ft.GetElementType(), 0);
            }
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(ft);
            }
            // An unassigned ScriptableObject or other asset field gets a new instance here, while
            // Unity leaves such a reference null.
            if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract)
            {
                return ScriptableObject.CreateInstance(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && ft != typeof(GameObject))
            {
                Type t = Concrete(ft);
                if (!t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
                {
                    return Activator.CreateInstance(t, true);
                }
            }
            return null;
        }

        private static List<GameObject> Subtree(GameObject go, List<GameObject> list = null)
        {
            list ??= new List<GameObject>();
            list.Add(go);
            foreach (Transform child in go._transform._children)
            {
                Subtree(child._gameObject, list);
            }
            return list;
        }

        internal static void ChangeActivation(GameObject go, Action change)
        {
            List<GameObject> subtree = Subtree(go);
            bool[] before = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++)
            {
                before[i] = subtree[i].activeInHierarchy;
            }
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject g = subtree[i];
                if (g._destroyed || before[i] == g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g._components.ToArray())
                {
                    if (c._destroyed || c._gameObject != g)
                    {
                        continue;
                    }
                    if (before[i])
                    {
                        if (c is Behaviour b && b._enabled && c._awoken)
                        {
                            Call(c, "OnDisable");
                        }
                        if (c is MonoBehaviour mb)
                        {
                            Scheduler.Stop(mb, null);
                        }
                    }
                    else if (g.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            b._enabled = value;
            if (b._awoken && !b._destroyed && b._gameObject.activeInHierarchy)
            {
                Call(b, value ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj)
            {
                _pendingDestroy.Add((obj, Time.timeAsDouble + delay));
            }
        }

        internal static void ProcessDestroys()
        {
            if (_pendingDestroy.Count == 0)
            {
                return;
            }
            double now = Time.timeAsDouble;
            foreach ((Object target, double at) in _pendingDestroy.ToArray())
            {
                if (at <= now)
                {
                    _pendingDestroy.Remove((target, at));
                    DestroyNow(target);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> subtree = Subtree(go);
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g._components.ToArray())
                    {
                        if (c is Behaviour b && b._enabled && c._awoken && g.activeInHierarchy)
                        {
                            Call(c, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g._components.ToArray())
                    {
                        Remove(c);
                    }
                    g._destroyed = true;
                    _objects.Remove(g);
                }
                go._transform._parent?._children.Remove(go._transform);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is Behaviour b && b._enabled && c._awoken && c._gameObject.activeInHierarchy)
                {
                    Call(c, "OnDisable");
                }
                Remove(c);
                c._gameObject._components.Remove(c);
            }
            else if (!(obj is Component))
            {
                Call(obj, "OnDestroy");
                obj._destroyed = true;
            }
        }

        private static void Remove(Component c)
        {
            if (c._awoken)
            {
                Call(c, "OnDestroy");
            }
            c._destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Scheduler.Stop(mb, null);
                Scheduler.CancelInvoke(mb, null);
                _behaviours.Remove(mb);
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?._gameObject;
            if (go != null)
            {
                // Called on a child object, this stub moves that object's whole root. Unity logs a
                // warning that only root objects are kept, and does nothing else.
                go._transform.root._gameObject._scene = SceneRegistry.DontDestroyHandle;
            }
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is ScriptableObject || !(original is GameObject || original is Component))
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy._name = original._name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original)._gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone._name = source._name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                    CopyListeners(pair.Key, pair.Value, map);
                }
            }
            clone._transform.localPosition = source._transform.localPosition;
            clone._transform.localRotation = source._transform.localRotation;
            clone._transform.localScale = source._transform.localScale;
            clone._activeSelf = false;
            ChangeActivation(clone, () =>
            {
                clone._transform.SetParent(parent, false);
                clone._activeSelf = source._activeSelf;
            });
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source._name);
            clone._activeSelf = source._activeSelf;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source._transform] = clone._transform;
            foreach (Component c in source._components)
            {
                if (!(c is Transform) && !c._destroyed)
                {
                    Component copy = Create(clone, c.GetType());
                    if (c is Behaviour b)
                    {
                        ((Behaviour)copy)._enabled = b._enabled;
                    }
                    map[c] = copy;
                }
            }
            if (source._transform is RectTransform rs && clone._transform is RectTransform rc)
            {
                rc.anchorMin = rs.anchorMin;
                rc.anchorMax = rs.anchorMax;
                rc.pivot = rs.pivot;
                rc.sizeDelta = rs.sizeDelta;
            }
            foreach (Transform child in source._transform._children)
            {
                GameObject c = CloneTree(child._gameObject, map);
                c._transform._parent = clone._transform;
                clone._transform._children.Add(c._transform);
                c._transform.localPosition = child.localPosition;
                c._transform.localRotation = child.localRotation;
                c._transform.localScale = child.localScale;
            }
            return clone;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t.Assembly != typeof(Object).Assembly || t == typeof(Component) || t == typeof(Behaviour))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (!f.IsInitOnly)
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>
        /// The copy's events get their own listeners, a method of an original component becoming the copy's, as the
        /// engine does with a prefab's persistent listeners.
        /// </summary>
        private static void CopyListeners(Object from, Object to, Dictionary<Object, Object> map)
        {
            Func<object, object> remap = target => target is Object o && map.TryGetValue(o, out Object mapped) ? mapped : target;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    object value = f.GetValue(from);
                    if (value is IListenerHolder holder)
                    {
                        f.SetValue(to, holder.Copy(remap));
                    }
                    else if (value is IList list && list.Count > 0 && list[0] is IListenerHolder)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (IListenerHolder item in list)
                        {
                            copy.Add(item.Copy(remap));
                        }
                        f.SetValue(to, copy);
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array && (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()) || IsSerializableClass(array.GetType().GetElementType())))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (value != null && IsSerializableClass(value.GetType()))
            {
                object copy = value.GetType().GetConstructor(Members & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(value.GetType(), true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
                foreach (FieldInfo f in Serialized(value.GetType()))
                {
                    f.SetValue(copy, Remap(f.GetValue(value), map));
                }
                return copy;
            }
            // An array whose element type comes from the runtime itself, such as int[] or
            // string[], is returned as it is, so the original and the copy share it. Unity's
            // Instantiate gives the copy its own array.
            return value;
        }

        /// <summary>
        /// A [Serializable] class of the game's own (not an engine object): a copy gets its own instance, as the engine
        /// copies such a field by value.
        /// </summary>
        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Object).Assembly;
        }

        internal static void Reset()
        {
            foreach (GameObject go in All())
            {
                if (go._transform._parent == null)
                {
                    DestroyNow(go);
                }
            }
            _objects.Clear();
            _behaviours.Clear();
            _pendingDestroy.Clear();
        }
    }
}
