/*
 * A StrangeIoC signal that hands each listener one ExitTargetSceneData argument per dispatch; it
 * adds nothing to its base class.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class GoFromBsTargetToMissionCardSignal : Signal<ExitTargetSceneData>
    {
        public GoFromBsTargetToMissionCardSignal()
        {
        }
    }
}
