/*
 * Text controller for auto spin with a single Initialize step.
 */
namespace PirateKings.Game.AutoSpin
{
    public interface IAutoSpinTextController
    {
        void Initialize();
    }
}
