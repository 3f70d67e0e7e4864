/*
 * It shares the CommonTargetSceneData payload with LoadBsTargetSceneSignal, but it lives in the
 * PirateKings.Framework namespace tree.
 */
using PirateKings.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Missions
{
    public class LoadBuildIslandTargetSceneSignal : Signal<CommonTargetSceneData>
    {
        public LoadBuildIslandTargetSceneSignal()
        {
        }
    }
}
