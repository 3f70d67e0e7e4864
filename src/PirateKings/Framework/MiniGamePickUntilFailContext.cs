/*
 * Context for the pick-until-fail mini-game, which registers the Easter mini-game view with its
 * mediator on top of the base bindings.
 */
using UnityEngine;

namespace PirateKings.Framework
{
    public class MiniGamePickUntilFailContext : BaseMvcsContext
    {
        /// <summary>
        /// Passes false so the base context's automatic mapping is turned off.
        /// </summary>
        public MiniGamePickUntilFailContext(MiniGamePickUntilFailContextView view) : base(view, false)
        {
        }

        protected override void MapBindings()
        {
            // Runs first so the shared bindings exist before the mini-game mediator is added.
            base.MapBindings();
            MediationBinder.Bind<Views.MiniGames.EasterMiniGameView>().To<Mediators.MiniGames.EasterMiniGameMediator>();
        }
    }
}
