/*
 * The signal carries a single MissionTriggerSource argument to every listener each time it is
 * dispatched.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class LoadMissionSceneSignal : Signal<MissionTriggerSource>
    {
        public LoadMissionSceneSignal()
        {
        }
    }
}
