/*
 * A StrangeIoC signal whose dispatch passes listeners one SetupCardSignalData object.
 */
using PirateKings.Collections.Data;

namespace PirateKings.Collections.Signals
{
	public class SetupCardSignal : strange.extensions.signal.impl.Signal<SetupCardSignalData>
	{
		public SetupCardSignal() {}
	}
}
