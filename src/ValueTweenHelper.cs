using System;
using RSG;
using UnityEngine;

/// <summary>
/// One-off value tweens without a component of the caller's: each runs on its own hidden
/// ValueToTween, which is destroyed when the promise resolves at the end.
/// </summary>
public static class ValueTweenHelper
{
    public static IPromise Tween(float from, float to, float duration, Action<float> onValueChanged)
    {
        var promise = new Promise();
        var host = new GameObject("ValueTweenHelper");
        UnityEngine.Object.DontDestroyOnLoad(host);
        var tween = host.AddComponent<ValueToTween>();
        tween.OnValueChanged += onValueChanged;
        tween.OnTweenComplete += () =>
        {
            UnityEngine.Object.Destroy(host);
            promise.Resolve();
        };
        tween.Play(from, to, duration);
        return promise;
    }
}
