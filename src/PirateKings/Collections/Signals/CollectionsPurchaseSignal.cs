namespace PirateKings.Collections.Signals
{
	/// <summary>
	/// Starts the collections purchase; the command stores the bought item's id here.
	/// </summary>
	public class CollectionsPurchaseSignal : strange.extensions.signal.impl.Signal
	{
		public string premiumItemInternalId;
	}
}
