/*
 * Registers the bomb strike mini game's bindings in an MVCS context, but only when a login flag
 * enables the feature, and then creates and initializes the service. It binds two view-supplied
 * components, the service and a balance signal, and adds the service to the context's disposables
 * list. The service is resolved last, so every binding above already exists when it is built.
 */
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Framework;
using PirateKings.Framework.GameElements;
using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.BombStrike;
using strange.extensions.injector.api;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Contexts.BinderHelpers
{
    public class BombStrikeMiniGameBindingHelper
    {
        public BombStrikeMiniGameBindingHelper()
        {
        }

        public static void BindBombStrikeFeature(BaseMvcsContext context, GameplayContextView view)
        {
            // When the flag is off the method returns before any binding, so the context gets none
            // of these keys from here.
            if (!LoginResponseContainer.IsBombStrikeFeatureEnabled)
            {
                return;
            }

            // Unbind before each Bind removes any earlier binding for the key, so running this
            // setup again replaces the old binding.
            context.InjectionBinder.Unbind<IBombStrikeMainScreenFxManager>();
            context.InjectionBinder.Bind<IBombStrikeMainScreenFxManager>().ToValue(view.BombStrikeMainScreenFxManager).ToSingleton();
            context.InjectionBinder.Unbind<IBombStrikeClaimPrizeAnimation>();
            // CrossContext lets other contexts resolve the claim animation, while the fx manager
            // above stays local to this context.
            context.InjectionBinder.Bind<IBombStrikeClaimPrizeAnimation>().ToValue(view.BombStrikeClaimAnimation).ToSingleton().CrossContext();

            context.InjectionBinder.Unbind<IBombStrikeService>();
            context.InjectionBinder.Bind<IBombStrikeService>().To<BombStrikeService>().ToSingleton().CrossContext();
            context.InjectionBinder.Unbind<UpdateBombStrikeVisualBalanceSignal>();
            context.InjectionBinder.Bind<UpdateBombStrikeVisualBalanceSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.Bind<UnlockBombStrikeFeatureSignal>().ToSingleton();

            context.AddToDisposablesList<IBombStrikeService>();
            // Resolving here builds the singleton at once, so Initialize runs during binding
            // rather than on first injection.
            var bombStrikeService = context.InjectionBinder.GetInstance<IBombStrikeService>();
            bombStrikeService.Initialize();
        }
    }
}
