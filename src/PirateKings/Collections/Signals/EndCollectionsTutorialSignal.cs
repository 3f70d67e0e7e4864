/*
 * A StrangeIoC signal with no payload; dispatching it only notifies listeners.
 */
namespace PirateKings.Collections.Signals
{
	public class EndCollectionsTutorialSignal : strange.extensions.signal.impl.Signal
	{
		public EndCollectionsTutorialSignal() {}
	}
}
