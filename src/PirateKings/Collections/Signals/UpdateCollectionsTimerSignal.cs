/*
 * A StrangeIoC signal whose dispatch hands listeners one ITimerObject instance.
 */
using PirateKings.Framework.Services.Timers;

namespace PirateKings.Collections.Signals
{
	public class UpdateCollectionsTimerSignal : strange.extensions.signal.impl.Signal<ITimerObject>
	{
		public UpdateCollectionsTimerSignal() {}
	}
}
