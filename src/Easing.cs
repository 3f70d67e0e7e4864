using UnityEngine;

/// <summary>
/// Easing curves: each maps the time fraction 0..1 to a progress fraction that starts at 0 and
/// ends at 1 (EASE_OUT_BACK overshoots before it settles).
/// </summary>
public static class Easing
{
    private const float BACK_OVERSHOOT = 1.70158f;

    public enum EaseType
    {
        LINEAR,
        EASE_OUT_BACK
    }

    public static float Ease(EaseType easeType, float t)
    {
        t = Mathf.Clamp01(t);
        switch (easeType)
        {
            case EaseType.EASE_OUT_BACK:
                float u = t - 1f;
                return 1f + (BACK_OVERSHOOT + 1f) * u * u * u + BACK_OVERSHOOT * u * u;
            default:
                return t;
        }
    }
}
