/*
 * It has the same ExitTargetSceneData payload as GoFromBsTargetToMissionCardSignal, but its
 * distinct type keeps the two listener sets separate.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class GoFromBuildIslandToMissionCardSignal : Signal<ExitTargetSceneData>
    {
        public GoFromBuildIslandToMissionCardSignal()
        {
        }
    }
}
