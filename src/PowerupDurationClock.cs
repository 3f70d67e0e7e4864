/*
 * Draws a countdown clock for a powerup: a radial fill image and a rotating hand, redrawn once a
 * second from a shared per-second event.
 */
using MideRel;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PowerupDurationClock : MonoBehaviour
{
    [SerializeField]
    private Image _clockImage;

    [SerializeField]
    private RectTransform _clockHand;

    private int _remainingSeconds;

    private int _durationInSeconds;

    public void StartTimer(int remainingSeconds, int durationInSeconds)
    {
        _durationInSeconds = durationInSeconds;
        _remainingSeconds = remainingSeconds;
        SetClockImage();
        SubscribeToTimeEvent();
    }

    public void Stop()
    {
        _remainingSeconds = 0;
        UnsubscribeFromTimeEvent();
    }

    private void OnSeondPassed()
    {
        _remainingSeconds--;
        SetClockImage();
    }

    private void SubscribeToTimeEvent()
    {
        // Removing the handler first keeps it from being registered twice when StartTimer and
        // OnEnable both run.
        JellyServiceLocator.CoroutineService.EachSecond -= OnSeondPassed;
        JellyServiceLocator.CoroutineService.EachSecond += OnSeondPassed;
    }

    private void UnsubscribeFromTimeEvent()
    {
        JellyServiceLocator.CoroutineService.EachSecond -= OnSeondPassed;
    }

    private void OnDisable()
    {
        UnsubscribeFromTimeEvent();
    }

    private void OnEnable()
    {
        SubscribeToTimeEvent();
    }

    public void SetClockImage()
    {
        if (_clockImage == null)
        {
            return;
        }

        TimeSpan ts = TimeSpan.FromSeconds(_remainingSeconds);

        // For example, 30 seconds left of 120 gives 0.25, so the fill is 0.75 and the hand is at
        // 90 degrees. Mathf.Lerp clamps the angle to 0–360.
        float percent = (float)ts.TotalSeconds / _durationInSeconds;
        _clockImage.fillAmount = 1 - percent;
        float angle = Mathf.Lerp(0, 360, percent);
        _clockHand.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
