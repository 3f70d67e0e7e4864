/*
 * Each dispatch passes a single long value to every listener.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Race
{
    public class SpinRaceCompetitionWheelSignal : Signal<long>
    {
    }
}
