using System;
using UnityEngine;

/// <summary>
/// Tweens one float on the engine's frames: each Update reports the eased value, and the last
/// one reports the end value exactly, then OnTweenComplete. A new Play replaces a running tween.
/// </summary>
public class ValueToTween : MonoBehaviour
{
    private float _from;
    private float _to;
    private float _duration;
    private float _elapsed;
    private Easing.EaseType _easeType;
    private bool _isPlaying;

    public event Action<float> OnValueChanged;
    public event Action OnTweenComplete;

    public void Play(float from, float to, float duration, Easing.EaseType easeType = Easing.EaseType.LINEAR)
    {
        _from = from;
        _to = to;
        _duration = duration;
        _easeType = easeType;
        _elapsed = 0f;
        _isPlaying = true;
        if (duration <= 0f)
        {
            Step(0f);
        }
    }

    protected void Update()
    {
        if (_isPlaying)
        {
            Step(Time.deltaTime);
        }
    }

    private void Step(float deltaTime)
    {
        _elapsed += deltaTime;
        bool isDone = _elapsed >= _duration;
        float value = isDone ? _to : Mathf.LerpUnclamped(_from, _to, Easing.Ease(_easeType, _elapsed / _duration));
        OnValueChanged?.Invoke(value);
        if (isDone)
        {
            _isPlaying = false;
            OnTweenComplete?.Invoke();
        }
    }
}
