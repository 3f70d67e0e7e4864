/*
 * A StrangeIoC signal whose listeners receive one bool argument.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class ShowLoaderSignal : Signal<bool>
    {
        public ShowLoaderSignal()
        {
        }
    }
}
