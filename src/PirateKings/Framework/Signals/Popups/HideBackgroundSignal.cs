/*
 * A StrangeIoC signal with no parameters, whose listeners receive no arguments.
 */
using PirateKings.GUI.Darkbackground;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class HideBackgroundSignal : Signal
    {
        public HideBackgroundSignal()
        {
        }
    }
}
