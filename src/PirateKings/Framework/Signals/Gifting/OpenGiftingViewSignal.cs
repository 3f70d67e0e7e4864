/*
 * Declares a signal whose dispatch hands listeners a single string value.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Gifting
{
	public class OpenGiftingViewSignal : Signal<string>
	{

	}
}
