/*
 * A StrangeIoC signal whose dispatch passes listeners one OpenAlbumTriggerType value.
 */
using PirateKings.Framework.DataTypes.Collections;

namespace PirateKings.Collections.Signals
{
	public class CollectionsEntranceSignal : strange.extensions.signal.impl.Signal<OpenAlbumTriggerType>
	{
		public CollectionsEntranceSignal() {}
	}
}
