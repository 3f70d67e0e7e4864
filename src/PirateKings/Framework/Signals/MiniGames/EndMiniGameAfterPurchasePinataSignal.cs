/*
 * Declares a StrangeIoC signal that delivers a single bool to its listeners.
 */
namespace PirateKings.Framework.Signals.MiniGames
{
    using strange.extensions.signal.impl;

    public class EndMiniGameAfterPurchasePinataSignal : Signal<bool>
    {
    }
}
