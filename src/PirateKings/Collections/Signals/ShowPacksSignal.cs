/*
 * A StrangeIoC signal whose dispatch passes listeners one ShowPackSignalData object.
 */
namespace PirateKings.Collections.Signals
{
	public class ShowPacksSignal : strange.extensions.signal.impl.Signal<ShowPackSignalData>
	{
		public ShowPacksSignal() {}
	}
}
