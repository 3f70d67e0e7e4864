/*
 * Declares a signal that passes one WheelSegmentEconomy value to listeners on dispatch.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Gameplay.Wheel {
	public class WheelSpinEndSignal : Signal<WheelSegmentEconomy> { }
}
