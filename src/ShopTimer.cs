/*
 * Keeps the seconds left and counts them down in a coroutine once a frame, redrawing the text each
 * step; Initialize sets a new time and replaces any running count.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// A sale's countdown shown as hours, minutes and seconds; with hideOnEnd it hides itself when the
/// time is up.
/// </summary>
public class ShopTimer : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _timeText;

    private Coroutine _countdown;

    public double RemainingSeconds { get; private set; }

    public void Initialize(double remainingSeconds, bool hideOnEnd)
    {
        RemainingSeconds = remainingSeconds;
        ShowTime();
        // Stops the previous countdown so two do not each subtract a frame's time.
        if (_countdown != null)
        {
            StopCoroutine(_countdown);
        }

        // Coroutines cannot start on an inactive object; then the time is shown but does not count
        // down.
        if (isActiveAndEnabled)
        {
            _countdown = StartCoroutine(CountDown(hideOnEnd));
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator CountDown(bool hideOnEnd)
    {
        while (RemainingSeconds > 0)
        {
            yield return null;
            RemainingSeconds = Math.Max(0, RemainingSeconds - Time.deltaTime);
            ShowTime();
        }

        _countdown = null;
        if (hideOnEnd)
        {
            Hide();
        }
    }

    private void ShowTime()
    {
        // Rounded up, so 0.2 seconds left still shows 00:00:01 until it reaches zero.
        _timeText.text = TimeSpan.FromSeconds(Math.Ceiling(RemainingSeconds)).ToString(@"hh\:mm\:ss");
    }
}
