/*
 * Syncs the active race with the server through a callback. Execute looks up the active
 * competition, and only a race is synced; a missing or non-race competition releases at once.
 * OnSyncResponse checks the response. It then passes the score and remaining time to the
 * competition manager, the time to the race manager when it is not negative, and the players to
 * the leaderboard manager.
 */
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Managers.Race;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Services;
using PirateKings.Utils;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.RaceCompetition
{
    /// <summary>
    /// Brings the race's standings, score and time up to date between spins. A failed sync is
    /// only logged; the next one tries again.
    /// </summary>
    public class SyncRaceCompetitionCommand : Command
    {
        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public IRaceCompetitionManager RaceCompetitionManager { get; set; }

        [Inject]
        public IRaceLeaderboardManager RaceLeaderboardManager { get; set; }

        public override void Execute()
        {
            Retain();
            CompetitionManager.GetActiveCompetition().Done(competition =>
            {
                if (competition == null || !competition.IsRace)
                {
                    Release();
                    return;
                }
                // The command stays retained until OnSyncResponse runs, and that callback chooses
                // between Release and Fail.
                CkmClient.SyncRaceCompetition(competition.Id, OnSyncResponse);
            }, exception => Fail());
        }

        private void OnSyncResponse(Assets.Scripts.Web_Service.ServerObjects.Responses.RaceCompetitionSyncResponse response)
        {
            if (ServerResponseHandler.GetResult(response) != ServerResponseResult.Success)
            {
                // An unsuccessful response is logged under the race category and Crashlytics type
                // before the command fails, and nothing is synced.
                ServerResponseHandler.LogInvalidServerResponse("SyncRaceCompetition", response, Assets.Scripts.Utils.LogEntryCategory.RaceCompetition,
                    Assets.Scripts.Debug.CrashlyticsCustomLogs.CrashlyticsCustomExceptionType.RaceCompetition, false);
                Fail();
                return;
            }

            var syncResult = CompetitionRaceSyncResult.CreateFromServerResponse(response);
            CompetitionManager.SyncScore(syncResult.PlayerScore);
            CompetitionManager.SyncTimer(response.RemainingTimeInSec);
            // A negative remaining time is not passed on, because casting it to ulong would wrap
            // to a huge value. SyncTimer above still receives it as is.
            if (response.RemainingTimeInSec >= 0)
            {
                RaceCompetitionManager.SyncCampaignRemainingTime((ulong)response.RemainingTimeInSec);
            }

            // The leaderboard is left untouched before the race starts, or when the sync returned
            // no players.
            if (!RaceLeaderboardManager.IsPreRace && !syncResult.RacePlayers.IsNullOrEmpty())
            {
                RaceLeaderboardManager.UpdateRaceProgress(syncResult.RacePlayers);
            }
            Release();
        }
    }
}
