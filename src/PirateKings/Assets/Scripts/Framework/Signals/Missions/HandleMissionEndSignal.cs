/*
 * A StrangeIoC signal without parameters; dispatching it carries no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class HandleMissionEndSignal : Signal
    {
        public HandleMissionEndSignal()
        {
        }
    }
}
