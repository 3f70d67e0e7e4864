/*
 * Asks the competition manager for the active competition on register. The counter's game object
 * is destroyed if the request fails, or if there is no competition, it is not a race, or it is
 * already finished and claimed. Otherwise it shows the current score, time and finished state,
 * then follows the manager's timer, score, finish and claim events until removed. A tap dispatches
 * the race scene signal with the counter bar as trigger.
 */
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Race;
using PirateKings.Framework.Views;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Keeps the race counter on the active race's score and time, and opens the race on a tap.
    /// Without a race, or once the race is claimed, the counter is destroyed.
    /// </summary>
    public class RaceCounterMediator : Mediator
    {
        [Inject]
        public RaceCounterView View { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public LoadRaceCompetitionSceneSignal LoadRaceCompetitionSceneSignal { get; set; }

        public override void OnRegister()
        {
            View.Click += OnViewClick;
            // A failed request and an unsuitable result end the same way, so the counter is never
            // left showing without a race behind it.
            CompetitionManager.GetActiveCompetition().Done(Initialize, exception => DestroyCounter());
            base.OnRegister();
        }

        public override void OnRemove()
        {
            View.Click -= OnViewClick;
            // Removing a handler that was never added does nothing for a C# event, so OnRemove
            // works whichever way Initialize ended.
            CompetitionManager.TimerUpdate -= View.UpdateTimer;
            CompetitionManager.ScoreUpdate -= View.SetScore;
            CompetitionManager.Finished -= OnFinished;
            CompetitionManager.Claimed -= OnClaimed;
            base.OnRemove();
        }

        private void Initialize(Competition competition)
        {
            if (competition == null || !competition.IsRace || competition.State == CompetitionStateType.FinishedAndClaimed)
            {
                DestroyCounter();
                return;
            }

            View.SetScore(competition.CurrentPlayerScore);
            View.UpdateTimer(competition.RemainingTimeInSec);
            // Any state other than Running shows as finished. For example, a race that has
            // finished but is not yet claimed keeps its counter in the finished look.
            View.SetFinished(competition.State != CompetitionStateType.Running);
            CompetitionManager.TimerUpdate += View.UpdateTimer;
            CompetitionManager.ScoreUpdate += View.SetScore;
            CompetitionManager.Finished += OnFinished;
            CompetitionManager.Claimed += OnClaimed;
        }

        private void OnViewClick()
        {
            LoadRaceCompetitionSceneSignal.Dispatch(PopupTrigger.CounterBar, false);
        }

        private void OnFinished(Competition competition)
        {
            View.SetFinished(true);
        }

        private void OnClaimed(Competition competition)
        {
            DestroyCounter();
        }

        private void DestroyCounter()
        {
            Object.Destroy(View.gameObject);
        }
    }
}
