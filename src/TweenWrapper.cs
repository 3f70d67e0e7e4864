using System;

/// <summary>
/// Runs a ValueToTween over whole amounts: the setter gets each tweened value rounded, and the
/// exact end amount last.
/// </summary>
public class TweenWrapper
{
    private readonly ValueToTween _tween;
    private readonly Action<long> _setter;
    private long _to;

    public TweenWrapper(ValueToTween tween, Action<long> setter)
    {
        _tween = tween;
        _setter = setter;
        _tween.OnValueChanged += OnValueChanged;
        _tween.OnTweenComplete += OnTweenComplete;
    }

    public void Play(long from, long to, float duration)
    {
        _to = to;
        _tween.Play(from, to, duration);
    }

    public void UnregisterEvents()
    {
        _tween.OnValueChanged -= OnValueChanged;
        _tween.OnTweenComplete -= OnTweenComplete;
    }

    private void OnValueChanged(float value)
    {
        _setter((long)Math.Round(value));
    }

    private void OnTweenComplete()
    {
        _setter(_to);
    }
}
