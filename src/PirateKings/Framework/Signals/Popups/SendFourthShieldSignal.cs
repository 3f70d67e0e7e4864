/*
 * A StrangeIoC signal that dispatches a single string to each listener.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class SendFourthShieldSignal : Signal<string>
    {
        public SendFourthShieldSignal()
        {
        }
    }
}
