/*
 * A StrangeIoC signal whose dispatch passes listeners a single integer.
 */
namespace PirateKings.Collections.Signals
{
	public class UpdateNavButtonNewIndicatorSignal : strange.extensions.signal.impl.Signal<int>
	{
		public UpdateNavButtonNewIndicatorSignal() {}
	}
}
