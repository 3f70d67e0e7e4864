/*
 * Declares a parameterless signal; listeners receive no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Attribution
{
	public class SendAttributionDataSignal : Signal
	{
	}
}
