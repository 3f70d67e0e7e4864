/*
 * Declares a parameterless signal whose listeners are invoked with no arguments.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Gameplay.Wheel
{
	public class WheelSpinStartSignal : Signal { }
}
