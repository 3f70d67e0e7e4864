/*
 * A StrangeIoC signal without a payload; its listeners are invoked with no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.SpecialWheel
{
    public class StartSpecialWheelTutorialSignal : Signal
    {
        public StartSpecialWheelTutorialSignal()
        {
        }
    }
}
