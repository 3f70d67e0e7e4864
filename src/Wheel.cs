using System;
using PirateKings;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main wheel's scene singleton: the spin button, hidden while the player is away from the
/// wheel (an attack), and the spin events.
/// </summary>
public class Wheel : JellySingletonHolder<IWheel, Wheel>, IWheel
{
    [SerializeField] private Button _spinButton;

    public event Action<bool> OnSpinStarted;
    public event Action<WheelSegmentEconomy> OnFinishSpin;

    public bool IsButtonVisible
    {
        get { return _spinButton.gameObject.activeSelf; }
    }

    public void SetButtonVisibility(bool isVisible)
    {
        _spinButton.gameObject.SetActive(isVisible);
    }
}
