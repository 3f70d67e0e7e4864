/*
 * Looks up the active competition and, when it is a tournament with new points, marks those points
 * consumed. It then flies a skull carrying the point count and signals the skull's arrival once
 * the effect resolves. The command stays retained across the lookup and the effect. Failures are
 * logged under the tournaments category, and the command is failed.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Tournaments;
using RSG;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Tournaments
{
    /// <summary>
    /// Shows the running tournament's new points: they count as consumed at once, a skull flies
    /// to the counter with them, and its arrival is signalled.
    /// </summary>
    public class ConsumeTournamentPointsCommand : Command
    {
        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public ITournamentsFxManager TournamentsFxManager { get; set; }

        [Inject]
        public SkullReachedCounterSignal SkullReachedCounterSignal { get; set; }

        public override void Execute()
        {
            Retain();
            CompetitionManager.GetActiveCompetition()
                .Then(competition => ConsumePoints(competition))
                .Catch(OnFailed)
                .Done(Release);
        }

        private IPromise ConsumePoints(Competition competition)
        {
            // No competition, a competition that is not a tournament, or nothing unconsumed: a
            // resolved promise ends the chain with no effect and no signal.
            if (competition == null || !competition.IsTournament || !competition.HasUnconsumedPoints)
            {
                return Promise.Resolved();
            }

            // The gain is read before ConsumeScore is called, and the cast drops anything beyond
            // int. For example, a current score of 1250 and a previous score of 1000 give 250
            // points.
            int points = (int)(competition.CurrentPlayerScore - competition.PreviousPlayerScore);
            competition.ConsumeScore();
            // The counter signal is sent only after the effect's promise resolves. The effect's
            // second argument is always null here.
            return TournamentsFxManager.PlayTournamentSkullToPointerEffect(points, null)
                .Then(() => SkullReachedCounterSignal.Dispatch());
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Tournaments);
            Fail();
        }
    }
}
