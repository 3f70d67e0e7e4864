using UnityEngine;

/// <summary>
/// Scene singleton: K is the component, T the type it is reached by (itself or an interface).
/// The instance registers in Awake; before that, or after it was destroyed, Instance looks the
/// component up in the loaded scenes.
/// </summary>
public abstract class JellySingletonHolder<T, K> : MonoBehaviour where K : JellySingletonHolder<T, K>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if ((_instance as Object) == null)
            {
                K found = FindObjectOfType<K>();
                _instance = found == null ? default(T) : (T)(object)found;
            }

            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = (T)(object)this;
    }
}
