/*
 * A parameterless StrangeIoC signal; its listeners are invoked with no data.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Race
{
    public class RaceSyncTimerTickSignal : Signal
    {
    }
}
