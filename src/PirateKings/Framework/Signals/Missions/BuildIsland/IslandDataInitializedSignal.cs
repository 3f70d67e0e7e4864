/*
 * Declares a payload-free signal whose listeners receive no arguments when it fires.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Missions.BuildIsland
{
    public class IslandDataInitializedSignal : Signal
    {
    }
}
