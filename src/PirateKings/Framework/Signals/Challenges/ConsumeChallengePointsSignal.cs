/*
 * Declares a payload-free signal, written as a one-line class with an empty body.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Challenges {
	public class ConsumeChallengePointsSignal : Signal { }
}
