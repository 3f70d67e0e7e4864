/*
 * Declares a payload-free signal; each listener is invoked with no parameters when it fires.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.MiniGames
{
	public class EndMiniGameAfterPurchase3ChestsSignal : Signal
	{
	}
}
