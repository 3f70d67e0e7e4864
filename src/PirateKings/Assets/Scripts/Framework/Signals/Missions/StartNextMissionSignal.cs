/*
 * A parameterless StrangeIoC signal; dispatching it passes no values to its listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class StartNextMissionSignal : Signal
    {
        public StartNextMissionSignal()
        {
        }
    }
}
