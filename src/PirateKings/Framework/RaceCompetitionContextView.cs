/*
 * Exposes the race scene's five serialized views read-only, and builds, starts and launches the
 * race context as soon as this object wakes, before any of the scene's Start calls.
 */
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Race;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// Root of the race scene; it holds the scene's views and starts the race's context.
    /// </summary>
    public class RaceCompetitionContextView : ContextView
    {
        [SerializeField]
        private RaceInfoView _infoView;

        [SerializeField]
        private RaceBetView _betView;

        [SerializeField]
        private RaceLeaderboardView _leaderboardView;

        [SerializeField]
        private RaceMilestonesView _milestonesView;

        [SerializeField]
        private RaceChestsView _chestsView;

        public RaceInfoView InfoView => _infoView;
        public RaceBetView BetView => _betView;
        public RaceLeaderboardView LeaderboardView => _leaderboardView;
        public RaceMilestonesView MilestonesView => _milestonesView;
        public RaceChestsView ChestsView => _chestsView;

        private void Awake()
        {
            // The context is handed this view, whose read-only properties give it the scene's
            // views.
            var raceContext = new RaceCompetitionContext(this);
            // The new context is kept in the field inherited from ContextView, set before Start
            // and Launch run on it.
            context = raceContext;
            raceContext.Start();
            // Launch follows Start, so it only ever runs on a context that has already been
            // started.
            raceContext.Launch();
        }
    }
}
