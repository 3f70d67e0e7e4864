/*
 * A parameterless StrangeIoC signal; its listeners are invoked with no arguments and receive no
 * data.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class GoToMainSceneFromMissionCardSignal : Signal
    {
        public GoToMainSceneFromMissionCardSignal()
        {
        }
    }
}
