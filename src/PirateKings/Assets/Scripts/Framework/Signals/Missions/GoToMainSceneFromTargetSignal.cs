/*
 * The listeners receive one MissionTargetType value, which is imported from
 * PirateKings.Framework.DataTypes.Missions rather than from the Assets.Scripts namespace tree.
 */
using PirateKings.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class GoToMainSceneFromTargetSignal : Signal<MissionTargetType>
    {
        public GoToMainSceneFromTargetSignal()
        {
        }
    }
}
