/*
 * Fetches the active competition and opens the tournament popup only when that competition is a
 * tournament. The parameter's ForceRetry flag chooses between the server call and the manager's
 * usual lookup. The popup trigger and the login-flow flag are passed through from the same
 * parameter. The command stays retained until the promise settles. A rejection is logged and fails
 * the command.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Tournaments
{
    /// <summary>
    /// Shows the tournament popup when the active competition is a tournament; ForceRetry asks
    /// the server for the competition first.
    /// </summary>
    public class ShowTournamentPopupCommand : Command
    {
        /// <summary>
        /// Set once from the signal. It supplies ForceRetry, PopupTrigger and IsOnLoginFlow.
        /// </summary>
        private readonly ShowTournamentPopupSignalParam _param;

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        public ShowTournamentPopupCommand(ShowTournamentPopupSignalParam param)
        {
            _param = param;
        }

        public override void Execute()
        {
            Retain();
            // With ForceRetry set, the server call is used. Otherwise GetActiveCompetition is
            // used.
            IPromise<Competition> competitionPromise = _param.ForceRetry
                ? CompetitionManager.GetActiveCompetitionFromServer()
                : CompetitionManager.GetActiveCompetition();
            competitionPromise
                .Then(competition =>
                {
                    // A null competition or one that is not a tournament opens nothing, but the
                    // chain still reaches Release.
                    if (competition != null && competition.IsTournament)
                    {
                        // The popup data's second argument is always null from this command.
                        PopupManager.ShowPopup(PopupNamesType.Tournament, new TournamentPopupData(_param.PopupTrigger, null, _param.IsOnLoginFlow));
                    }
                })
                .Catch(OnFailed)
                .Done(competition => Release());
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Tournaments);
            Fail();
        }
    }
}
