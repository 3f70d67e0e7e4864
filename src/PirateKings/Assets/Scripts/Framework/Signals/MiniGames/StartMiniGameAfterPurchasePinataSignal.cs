/*
 * Declares a payload-free signal; each listener is invoked with no parameters on dispatch.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.MiniGames
{
    public class StartMiniGameAfterPurchasePinataSignal : Signal
    {
    }
}
