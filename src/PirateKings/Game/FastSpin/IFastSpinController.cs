/*
 * Contract for setting up from a login response and deciding, from the current spin count, whether
 * to spin fast.
 */
namespace PirateKings.Game.FastSpin
{
    public interface IFastSpinController
    {
        bool IsFeatureFlagEnabled { get; }
        int MinAmountToFastSpin { get; }
        float MinSpinTimeSecs { get; }

        void SetupController(LoginResponse loginResponse);
        bool ShouldSpinFast(int currentSpinsAmount);
    }
}
