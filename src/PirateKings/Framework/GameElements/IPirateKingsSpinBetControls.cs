/*
 * Spin bet controls: events request bet increases or decreases, SetSpinBetMultiplier returns a
 * promise, and the controls can be enabled, disabled, locked or unlocked.
 */
namespace PirateKings.Framework.GameElements
{
    using System;
    using RSG;

    public interface IPirateKingsSpinBetControls
    {
        event Action IncreaseBetRequest;

        event Action DecreaseBetRequest;

        IPromise SetSpinBetMultiplier (int spinBet, bool withEffect);

        void EnableBetControls();

        void DisableBetControls();

        void LockBetControls();

        void UnlockBetControls();
    }
}
