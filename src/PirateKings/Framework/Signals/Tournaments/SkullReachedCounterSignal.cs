/*
 * A StrangeIoC signal with no parameters; its listeners receive no data.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Tournaments
{
    public class SkullReachedCounterSignal : Signal
    {
    }
}
