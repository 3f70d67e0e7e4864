// Stand-in for the iTween animation library (not the library): MoveTo/RotateTo/ValueTo tweens run as a component on the engine stand-in's frames and call their callbacks by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only five ease types exist in this stub, so any other easetype name makes Enum.Parse throw;
    /// the real iTween has many more.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeOutExpo
    }

    private Hashtable _args;
    private Action<float> _apply;
    private float _delay;
    private float _time;
    private float _elapsed;
    private EaseType _ease;
    private bool _begun;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, tween =>
        {
            var local = Get(args, "islocal", false);
            var transform = target.transform;
            var from = local ? transform.localPosition : transform.position;
            Vector3[] points;
            // The path points are joined by straight segments, while the real iTween moves along a
            // curve through them.
            if (args["path"] is Vector3[] path)
            {
                points = new Vector3[path.Length + 1];
                points[0] = from;
                path.CopyTo(points, 1);
            }
            else
            {
                points = new[] { from, ToVector(args["position"], local) };
            }
            // Only ValueTo sends onupdate; the real iTween sends it on every frame for MoveTo and
            // RotateTo as well.
            return t =>
            {
                var position = AlongPath(points, t);
                if (local)
                {
                    transform.localPosition = position;
                }
                else
                {
                    transform.position = position;
                }
            };
        });
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, tween =>
        {
            var local = Get(args, "islocal", false);
            var transform = target.transform;
            var from = local ? transform.localEulerAngles : transform.eulerAngles;
            var to = args["rotation"] is Transform t0 ? (local ? t0.localEulerAngles : t0.eulerAngles) : (Vector3)args["rotation"];
            return t =>
            {
                var angles = new Vector3(LerpAngle(from.x, to.x, t), LerpAngle(from.y, to.y, t), LerpAngle(from.z, to.z, t));
                if (local)
                {
                    transform.localEulerAngles = angles;
                }
                else
                {
                    transform.eulerAngles = angles;
                }
            };
        });
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, tween =>
        {
            var from = Convert.ToSingle(args["from"]);
            var to = Convert.ToSingle(args["to"]);
            return t => tween.Send("onupdate", Mathf.LerpUnclamped(from, to, t));
        });
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            Destroy(tween);
        }
    }

    /// <summary>
    /// Only delay, time, easetype, islocal, path, position, rotation, from, to and the callback
    /// keys are read; other iTween arguments such as speed, looptype or ignoretimescale are
    /// ignored.
    /// </summary>
    private static void Launch(GameObject target, Hashtable args, Func<iTween, Action<float>> makeApply)
    {
        var tween = target.AddComponent<iTween>();
        tween._args = args;
        tween._delay = Get(args, "delay", 0f);
        tween._time = Get(args, "time", 1f);
        tween._ease = args["easetype"] is EaseType ease ? ease : args["easetype"] is string name ? (EaseType)Enum.Parse(typeof(EaseType), name) : EaseType.easeOutExpo;
        Action<float> apply = null;
        tween._apply = t => (apply ??= makeApply(tween))(t);
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < _delay)
        {
            return;
        }
        if (!_begun)
        {
            _begun = true;
            Send("onstart", null);
        }
        var progress = _time <= 0f ? 1f : Mathf.Clamp01((_elapsed - _delay) / _time);
        _apply(Ease(_ease, progress));
        if (progress >= 1f)
        {
            Destroy(this);
            Send("oncomplete", _args["oncompleteparams"]);
        }
    }

    private void Send(string key, object value)
    {
        if (_args[key] is string method)
        {
            var receiver = _args[key + "target"] as GameObject ?? gameObject;
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            default:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        }
    }

    private static Vector3 AlongPath(Vector3[] points, float t)
    {
        var scaled = Mathf.Clamp01(t) * (points.Length - 1);
        var index = Math.Min((int)scaled, points.Length - 2);
        return Vector3.LerpUnclamped(points[index], points[index + 1], scaled - index);
    }

    private static float LerpAngle(float from, float to, float t)
    {
        var delta = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + delta * t;
    }

    private static Vector3 ToVector(object value, bool local)
    {
        if (value is Transform transform)
        {
            return local ? transform.localPosition : transform.position;
        }
        return (Vector3)value;
    }

    private static T Get<T>(Hashtable args, string key, T fallback)
    {
        return args.ContainsKey(key) ? (T)Convert.ChangeType(args[key], typeof(T)) : fallback;
    }
}
