/*
 * The payload is a bare int, whose meaning is set only by the senders and listeners.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class GoToTargetFromMissionCardSignal : Signal<int>
    {
        public GoToTargetFromMissionCardSignal()
        {
        }
    }
}
