/*
 * Declares a signal that hands one UpgradeItemSignalData object to every listener when it is
 * dispatched.
 */
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Missions.BuildIsland
{
    public class UpgradeIslandItemSignal : Signal<UpgradeItemSignalData>
    {
    }
}
