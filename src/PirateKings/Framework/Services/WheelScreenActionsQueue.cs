/*
 * Wheel-screen action queue whose trigger step only dispatches the injected
 * TriggerWheelScreenActionsSignal; queuing comes from BaseScreenActionsQueue.
 */
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.ScreenActions;

namespace PirateKings.Framework.Services
{
	public class WheelScreenActionsQueue : BaseScreenActionsQueue<ScreenActionType>, IWheelScreenActionsQueue
	{
		[Inject]
		public TriggerWheelScreenActionsSignal TriggerSignal { get; set; }

		protected override void TriggerInternal()
		{
			TriggerSignal.Dispatch();
		}
	}
}
