/*
 * Declares a parameterless signal whose listeners are invoked with no payload on dispatch.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Input
{
	public class AndroidBackButtonPressedSignal : Signal
	{
	}
}
