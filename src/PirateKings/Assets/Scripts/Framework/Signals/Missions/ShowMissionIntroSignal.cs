/*
 * The listeners get one ShowMissionIntroSignalData per dispatch; that type comes from
 * PirateKings.Framework.DataTypes.Missions.
 */
using PirateKings.Framework.DataTypes.Missions;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Missions
{
    public class ShowMissionIntroSignal : Signal<ShowMissionIntroSignalData>
    {
        public ShowMissionIntroSignal()
        {
        }
    }
}
