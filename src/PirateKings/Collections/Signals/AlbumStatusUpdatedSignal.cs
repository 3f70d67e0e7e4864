/*
 * A StrangeIoC signal whose dispatch hands listeners one AlbumStateType value.
 */
using PirateKings.Collections.Types;

namespace PirateKings.Collections.Signals
{
	public class AlbumStatusUpdatedSignal : strange.extensions.signal.impl.Signal<AlbumStateType>
	{
		public AlbumStatusUpdatedSignal() {}
	}
}
