/*
 * Wires the collections feature into the given context and starts its first data request.
 * BindFeature binds the shared services and the input manager alias, then the signals, then the
 * commands mapped to them. Only after all of that does it ask the service for the initial albums,
 * so anything that request triggers finds its bindings in place.
 */
using PirateKings.Collections;
using PirateKings.Collections.AssetProvider;
using PirateKings.Collections.Commands;
using PirateKings.Collections.Signals;
using PirateKings.Input;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace PirateKings.Framework.Contexts.BinderHelpers
{
    public class CollectionsBindingHelper
    {
        /// <summary>
        /// Binds the collections service, the album art provider and the collections signals and
        /// commands, then asks the server for the albums. The service, the provider and the signals
        /// are cross-context: the album and pack scenes' contexts and the code that hands packs over
        /// reach the same instances.
        /// </summary>
        public static void BindFeature(BaseMvcsContext context, ContextView view)
        {
            ICrossContextInjectionBinder injectionBinder = context.InjectionBinder;

            // Each of these three is a singleton shared across contexts, so a later scene context
            // receives the same instance and its state.
            injectionBinder.SafeBind<ICollectionsService, CollectionsService>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<IAlbumsAssetProvider, AlbumsAssetProvider>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<IPackAssetsGetter, PackAssetsGetter>().ToSingleton().CrossContext();
            // The card page locks input by mode through the same manager the other commands lock by
            // request.
            injectionBinder.SafeBind<ISimpleInputManager>()
                .ToValue((ISimpleInputManager)injectionBinder.GetInstance<ILegacyInputManager>()).ToSingleton().CrossContext();

            BindSignals(injectionBinder);
            BindCommands(context);

            // Called last, after all signals and commands are bound, so the albums request runs
            // against a fully bound feature.
            injectionBinder.GetInstance<ICollectionsService>().GetInitialAlbumsLiteData();
        }

        private static void BindSignals(ICrossContextInjectionBinder injectionBinder)
        {
            // Every collections signal is a cross-context singleton, so a dispatch in one context
            // reaches listeners injected in another context through the same instance.
            injectionBinder.SafeBind<CollectionsEntranceSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<GetAlbumsLiteDataSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<LaunchCollectionsTutorialSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<TutorialIntroPopupClosedSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<ShowTutorialPackSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<EndCollectionsTutorialSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<CollectionsTutorialHasEndedSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<OpenCollectionsTutorialInfoPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<SetupCardSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<ShowPacksSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<AlbumToMainSceneSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<CollectionsPurchaseSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<CardNewStateChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<UpdateNavButtonNewIndicatorSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<UpdateCollectionsTimerSignal>().ToSingleton().CrossContext();
            injectionBinder.SafeBind<AlbumStatusUpdatedSignal>().ToSingleton().CrossContext();
        }

        private static void BindCommands(BaseMvcsContext context)
        {
            // Signals bound above but not mapped here, such as TutorialIntroPopupClosedSignal,
            // CardNewStateChangedSignal and AlbumStatusUpdatedSignal, start no command and only
            // reach whatever listens to them.
            context.CommandBinder.Bind<CollectionsEntranceSignal>().To<CollectionsEntranceCommand>();
            context.CommandBinder.Bind<GetAlbumsLiteDataSignal>().To<GetAlbumsLiteDataCommand>();
            // The intro popup's command lasts until the popup closes; the cards are granted after.
            context.CommandBinder.Bind<LaunchCollectionsTutorialSignal>()
                .To<DisplayCollectionsTutorialIntroPopupCommand>()
                .To<GrantCollectionsTutorialCardsCommand>()
                .InSequence();
            // The tutorial pack signal and the regular packs signal share OpenPacksCommand, so a
            // change to that command affects both flows.
            context.CommandBinder.Bind<ShowTutorialPackSignal>().To<OpenPacksCommand>();
            context.CommandBinder.Bind<ShowPacksSignal>().To<OpenPacksCommand>();
            context.CommandBinder.Bind<EndCollectionsTutorialSignal>().To<EndCollectionsTutorialCommand>();
            context.CommandBinder.Bind<OpenCollectionsTutorialInfoPopupSignal>().To<OpenCollectionsTutorialInfoPopupCommand>();
            context.CommandBinder.Bind<SetupCardSignal>().To<SetupCardCommand>();
            context.CommandBinder.Bind<AlbumToMainSceneSignal>().To<AlbumToMainSceneCommand>();
            context.CommandBinder.Bind<CollectionsPurchaseSignal>().To<CollectionsPurchaseCommand>();
        }
    }
}
