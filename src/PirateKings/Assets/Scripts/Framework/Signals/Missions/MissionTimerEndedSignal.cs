/*
 * A StrangeIoC signal with no parameters, whose listeners receive no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class MissionTimerEndedSignal : Signal
    {
        public MissionTimerEndedSignal()
        {
        }
    }
}
