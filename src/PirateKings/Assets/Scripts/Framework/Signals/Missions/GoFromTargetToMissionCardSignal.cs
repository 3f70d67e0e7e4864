/*
 * Signal whose ExitBsTargetSceneData payload describes how a target scene was exited.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
	public class GoFromTargetToMissionCardSignal : Signal<ExitBsTargetSceneData>
	{
	}
}
