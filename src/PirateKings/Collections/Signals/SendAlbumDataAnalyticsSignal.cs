/*
 * A StrangeIoC signal whose dispatch hands listeners one AlbumDefinition instance.
 */
using PirateKings.Collections.Definitions;

namespace PirateKings.Collections.Signals
{
	public class SendAlbumDataAnalyticsSignal : strange.extensions.signal.impl.Signal<AlbumDefinition>
	{
		public SendAlbumDataAnalyticsSignal() {}
	}
}
