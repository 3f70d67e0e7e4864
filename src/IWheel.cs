using System;

/// <summary>
/// The main wheel as the older code reaches it: its spin events and its spin button.
/// </summary>
public interface IWheel
{
    /// <summary>
    /// The flag tells whether auto spin started the spin.
    /// </summary>
    event Action<bool> OnSpinStarted;
    event Action<PirateKings.WheelSegmentEconomy> OnFinishSpin;

    void SetButtonVisibility(bool isVisible);
}
