/*
 * It dispatches one CommonTargetSceneData to its listeners, the same payload type that
 * LoadBuildIslandTargetSceneSignal uses.
 */
using PirateKings.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class LoadBsTargetSceneSignal : Signal<CommonTargetSceneData>
    {
        public LoadBsTargetSceneSignal()
        {
        }
    }
}
