/*
 * Sets up the context for the after-purchase three-chests mini-game: the base mappings are kept
 * and one binding is added, so the chest view gets its mediator when it registers.
 */
using strange.extensions.context.impl;

using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

using strange.extensions.command.api;
using strange.extensions.command.impl;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.MGAP_3Chests;
using PirateKings.Assets.Scripts.Framework.Mediators.MiniGames.MGAP_3Chests;

namespace PirateKings.Framework
{
    public class MiniGameAfterPurchase3ChestsContext : BaseMvcsContext
    {
        public MiniGameAfterPurchase3ChestsContext(MiniGameAfterPurchase3ChestsContextView view) : base(view, false) { }

        protected override void MapBindings()
        {
            // The base mappings run first; the mediator binding is added on top of them.
            base.MapBindings();
            mediationBinder.Bind<MiniGameAfterPurchase3ChestsView>().To<MiniGameAfterPurchase3ChestsMediator>();
        }

    }
}
