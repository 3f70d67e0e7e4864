/*
 * Declares a signal that dispatches one string argument to each registered listener.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Gifting
{
	public class ClaimGiftSignal : Signal<string>
	{
	}
}
