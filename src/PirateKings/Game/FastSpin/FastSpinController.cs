/*
 * Keeps fast-spin settings taken from the login response and decides whether a spin count
 * qualifies for fast spinning. SetupController must run first; until then the properties hold
 * their defaults, so the threshold is 0 and ShouldSpinFast returns true for any positive count.
 */
using MideRel;
using PirateKings.Assets.Scripts.Utils;
using UnityEngine;

namespace PirateKings.Game.FastSpin
{
    public class FastSpinController : IFastSpinController
    {
        #region IFastSpinController Implementation

        public bool IsFeatureFlagEnabled { get; private set; }
        public int MinAmountToFastSpin { get; private set; }
        public float MinSpinTimeSecs { get; private set; }

        #endregion IFastSpinController Implementation

        #region Public Methods

        public void SetupController(LoginResponse loginResponse)
        {
            IsFeatureFlagEnabled = loginResponse.Variables.fast_spin_enabled;
            MinAmountToFastSpin = loginResponse.Variables.fastspin_min_amount;
            // The server value is in milliseconds; dividing by 1000f keeps fractions, e.g. 1500
            // becomes 1.5 seconds.
            MinSpinTimeSecs = loginResponse.Variables.fastspin_min_spin_time_ms / 1000f;
            LogVariableData(loginResponse);
        }
        private void LogVariableData(LoginResponse loginResponse)
        {
            Debugger.Log($"fast_spin_enabled: {loginResponse.Variables.fast_spin_enabled}", Debugger.LogLevelType.Log, LogEntryCategory.None);
            Debugger.Log($"fastspin_min_amount: {loginResponse.Variables.fastspin_min_amount}", Debugger.LogLevelType.Log, LogEntryCategory.None);
            Debugger.Log($"fastspin_min_spin_time_ms: {loginResponse.Variables.fastspin_min_spin_time_ms}", Debugger.LogLevelType.Log, LogEntryCategory.None);
        }
        public bool ShouldSpinFast(int currentSpinsAmount)
        {
            // Strictly greater: with a minimum of 10, 10 spins returns false and 11 returns true.
            return currentSpinsAmount > MinAmountToFastSpin;
        }

        #endregion Public Methods
    }
}
