/*
 * A StrangeIoC signal with no dispatch arguments that carries an OpenAlbumTriggerType in a
 * settable property instead, so listeners read the trigger from the signal object.
 */
using PirateKings.Collections.Types;
using PirateKings.Framework.DataTypes.Collections;

namespace PirateKings.Collections.Signals
{
	public class GetAlbumsLiteDataSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		/// The trigger keeps the enum's default value until it is set.
		/// </summary>
		public GetAlbumsLiteDataSignal() {}
		
		public GetAlbumsLiteDataSignal(OpenAlbumTriggerType triggerType)
		{
			OpenAlbumTrigger = triggerType;
		}
		
		public OpenAlbumTriggerType OpenAlbumTrigger { get; set; }
	}
}
