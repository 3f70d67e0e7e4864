/*
 * A StrangeIoC signal with no payload; its listeners are invoked with no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class EndMissionSignal : Signal
    {
        public EndMissionSignal()
        {
        }
    }
}
