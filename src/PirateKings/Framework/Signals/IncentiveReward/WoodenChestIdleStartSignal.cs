/*
 * Declares a parameterless signal; dispatching it calls each listener without arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.IncentiveReward
{
    public class WoodenChestIdleStartSignal : Signal
    {
    }
}
