/*
 * A StrangeIoC signal with no payload; dispatching it only notifies listeners.
 */
namespace PirateKings.Collections.Signals
{
	public class LoadCollectionsViewSceneSignal : strange.extensions.signal.impl.Signal
	{
		public LoadCollectionsViewSceneSignal() { }
	}
}
