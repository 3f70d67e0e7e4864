/*
 * Declares a parameterless StrangeIoC signal; dispatching it notifies listeners without any
 * payload.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Billing
{
	public class InitBillingSignal : Signal
	{
	}
}
