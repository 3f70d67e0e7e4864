/*
 * Holds the wheel bet multiplier, bootstrapped from the login response and updated by new wheel
 * prices, and raises BetMultiplierChanged. ResetToDefaultBet takes a fakeUi flag, and the current
 * and maximum multipliers are read-only ints.
 */
using System;
using PirateKings.Framework.DataTypes;
using PirateKings.Web_Service.ServerObjects.Wheel;

namespace PirateKings.Framework.Services
{
    public interface IWheelBetsController
    {
        event Action<WheelBetMultiplier> BetMultiplierChanged;
        void LoginBootstrap(LoginResponse loginResponse);
        void SetNewWheelPrices(BetWheelsData newBetWheelsData);
        void ApplyDefaultBetWheelsData();
        void ResetToFirstMultiplier();
        void ResetToDefaultBet(bool fakeUi);
        void SyncWheelVisualAfterSwitch();
        void FakeDefaultBetUi();
        int CurrentMaxBetMultiplier { get; }
        int CurrentBetMultiplier { get; }
        WheelBetMultiplier CurrentWheelBetMultiplier { get; }
    }
}
