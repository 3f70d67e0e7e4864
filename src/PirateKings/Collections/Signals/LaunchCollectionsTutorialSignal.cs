/*
 * A StrangeIoC signal with no payload; dispatching it only notifies listeners.
 */
namespace PirateKings.Collections.Signals
{
	public class LaunchCollectionsTutorialSignal : strange.extensions.signal.impl.Signal
	{
		public LaunchCollectionsTutorialSignal() {}
	}
}
