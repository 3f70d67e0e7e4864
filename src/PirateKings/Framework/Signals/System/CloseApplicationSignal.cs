/*
 * A StrangeIoC signal with no parameters, whose listeners receive no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.System
{
    public class CloseApplicationSignal : Signal
    {
        public CloseApplicationSignal()
        {
        }
    }
}
