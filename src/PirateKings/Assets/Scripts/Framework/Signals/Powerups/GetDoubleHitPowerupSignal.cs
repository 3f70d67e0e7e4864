/*
 * It subclasses BuyPowerupButtonClickSignal, reusing its data payload under a separate signal
 * type.
 */
namespace PirateKings.Assets.Scripts.Framework.Signals.Powerups
{
    public class GetDoubleHitPowerupSignal : BuyPowerupButtonClickSignal { }
}
