using System;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    /// <summary>
    /// Ends the mission whose time ran out or whose last target was completed: its local data and
    /// collected prizes are dropped and the server's next mission is fetched. A next mission with
    /// time left restarts the indicator on it; otherwise the indicator is removed.
    /// </summary>
    public class HandleMissionEndCommand : Command
    {
        [Inject]
        public IMissionsService MissionsService { get; set; }

        [Inject]
        public EndMissionSignal EndMissionSignal { get; set; }

        [Inject]
        public StartNextMissionSignal StartNextMissionSignal { get; set; }

        public override void Execute()
        {
            Retain();
            MissionsService.RemoveMissionLocalData();
            MissionsService.ClearTotalCollectedPrizes();

            MissionsService.GetNextActiveMissionFromServer()
                .Catch(OnFailed)
                .Done(OnNextMission);
        }

        private void OnNextMission(ActiveMissionData nextMission)
        {
            if (nextMission != null && nextMission.RemainingTimeInSeconds > 0)
            {
                StartNextMissionSignal.Dispatch();
            }
            else
            {
                EndMissionSignal.Dispatch();
            }

            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log("No next mission: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            EndMissionSignal.Dispatch();
            Fail();
        }
    }
}
