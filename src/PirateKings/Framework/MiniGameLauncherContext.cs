/*
 * Sets up the context that launches mini games. It exposes the effects manager passed to its
 * constructor and a MiniGameManager as cross-context singletons, then binds the signals and
 * command chains of four mini games. Each signal is unbound and then bound again as a
 * cross-context singleton, so a repeated MapBindings replaces earlier bindings and every context
 * shares one signal instance. Start signals drive command sequences that load, play and complete a
 * game in order, while the played, claim and end signals are only bound for injection here. Bomb
 * strike commands are bound only when the login response's feature flag is on.
 */
using MideRel;
using PirateKings.Assets.Scripts.Framework.Commands.MiniGames;
using PirateKings.Framework;
using PirateKings.Framework.Services;
using Spine.Unity;
using strange.extensions.context.api;
using strange.extensions.injector.api;

namespace PirateKings.Framework {
    public class MiniGameLauncherContext : BaseMvcsContext
    {

        private MiniGameFxManager _fxManager;

        public MiniGameLauncherContext(MiniGameLauncherContextView view, MiniGameFxManager fxManager) : base(view)
        {
            _fxManager = fxManager;
            JellyServiceLocator.SetMiniGameLauncherContext(this);
        }

        protected override void MapBindings()
        {
            base.MapBindings();

            injectionBinder.Unbind<IMiniGameFxManager>();
            // ToValue shares the instance given to the constructor. IMiniGameManager below is
            // instead a MiniGameManager that the injector builds once and then reuses.
            injectionBinder.Bind<IMiniGameFxManager>().ToValue(_fxManager).ToSingleton().CrossContext();

            injectionBinder.Unbind<IMiniGameManager>();
            injectionBinder.Bind<IMiniGameManager>().To<MiniGameManager>().ToSingleton().CrossContext();
            this.AddToDisposablesList<IMiniGameManager>();

            // Each of the four groups adds only its own signal and command bindings, so their
            // order does not change the result.
            BindPickUntilFailMiniGame();
            BindMiniGameAfterPurchase3Chests();
            BindMiniGameAfterPurchasePinata();
            BindBombStrikeMiniGame();
        }

        private void BindPickUntilFailMiniGame()
        {
            //Unbind PickUntilFail
            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.ClaimMiniGamePickUntilFailSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.ClaimMiniGamePickUntilFailSignal>().ToSingleton().CrossContext();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.EndMiniGamePickUntilFailSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.EndMiniGamePickUntilFailSignal>().ToSingleton().CrossContext();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.StartMiniGamePickUntilFailSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.StartMiniGamePickUntilFailSignal>().ToSingleton().CrossContext();
            // InSequence runs the three commands one after another, each starting once the
            // previous one has finished. Entering, loading and playing, and completing the
            // pick-until-fail game therefore always happen in that order, and a command that fails
            // stops the rest.
            commandBinder.Bind<PirateKings.Framework.Signals.MiniGames.StartMiniGamePickUntilFailSignal>().
                InSequence().To<EnterMiniGamePickUntilFailCommand>().To<LoadAndPlayMiniGamePickUntilFailCommand>().To<CompleteMiniGamePickUntilFailCommand>();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.PickUntilFailMiniGamePlayedSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.PickUntilFailMiniGamePlayedSignal>().ToSingleton().CrossContext();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.StartTeaseMiniGamePickUntilFailSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.StartTeaseMiniGamePickUntilFailSignal>().ToSingleton().CrossContext();
            // The tease path uses a single command, and its end signal below has no command bound
            // in this context.
            commandBinder.Bind<PirateKings.Framework.Signals.MiniGames.StartTeaseMiniGamePickUntilFailSignal>().To<TeaseMiniGamePickUntilFailCommand>();
            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.EndTeaseMiniGamePickUntilFailSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.EndTeaseMiniGamePickUntilFailSignal>().ToSingleton().CrossContext();
        }

        private void BindMiniGameAfterPurchase3Chests()
        {
            injectionBinder.Unbind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameAfterPurchase3ChestsSignal>();
            injectionBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameAfterPurchase3ChestsSignal>().ToSingleton().CrossContext();
            // The 3-chests game has no enter step: its sequence starts directly with loading and
            // playing, then completing.
            commandBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameAfterPurchase3ChestsSignal>().
                InSequence().To<LoadAndPlayMgap3ChestsCommand>().To<CompleteMgap3ChestsCommand>();
            injectionBinder.Unbind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.MiniGameAfterPurchase3ChestsPlayedSignal>();
            injectionBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.MiniGameAfterPurchase3ChestsPlayedSignal>().ToSingleton().CrossContext();
            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.EndMiniGameAfterPurchase3ChestsSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.EndMiniGameAfterPurchase3ChestsSignal>().ToSingleton().CrossContext();
        }

        private void BindMiniGameAfterPurchasePinata()
        {
            injectionBinder.Unbind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.InitiateMiniGameAfterPurchasePinataSignal>();
            injectionBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.InitiateMiniGameAfterPurchasePinataSignal>().ToSingleton().CrossContext();
            // Initiating the pinata game is a separate signal with its own command. It is kept
            // apart from the start signal, whose sequence loads, plays and completes the game.
            commandBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.InitiateMiniGameAfterPurchasePinataSignal>().To<InitiateMiniGameAfterPurchasePinataCommand>();

            injectionBinder.Unbind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameAfterPurchasePinataSignal>();
            injectionBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameAfterPurchasePinataSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameAfterPurchasePinataSignal>().
              InSequence().To<LoadAndPlayMgapPinataCommand>().To<CompleteMgapPinataCommand>();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.EndMiniGameAfterPurchasePinataSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.EndMiniGameAfterPurchasePinataSignal>().ToSingleton().CrossContext();
        }

        private void BindBombStrikeMiniGame()
        {
            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.BombStrikeMiniGamePlayedSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.BombStrikeMiniGamePlayedSignal>().ToSingleton().CrossContext();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.BombStrike.ShowBombStrikeTutorialPopupSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.BombStrike.ShowBombStrikeTutorialPopupSignal>().ToSingleton().CrossContext();

            injectionBinder.Unbind<PirateKings.Framework.Signals.MiniGames.EndMiniGameBombStrikeSignal>();
            injectionBinder.Bind<PirateKings.Framework.Signals.MiniGames.EndMiniGameBombStrikeSignal>().ToSingleton().CrossContext();

            // Assets.Scripts here is resolved relative to the enclosing PirateKings namespace, so
            // it names the same signal types written in full at the command bindings below.
            injectionBinder.Unbind<Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameBombStrikeSignal>();
            injectionBinder.Bind<Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameBombStrikeSignal>().ToSingleton().CrossContext();

            injectionBinder.Unbind<Assets.Scripts.Framework.Signals.MiniGames.TransitionToMiniGameBombStrikeSignal>();
            injectionBinder.Bind<Assets.Scripts.Framework.Signals.MiniGames.TransitionToMiniGameBombStrikeSignal>().ToSingleton().CrossContext();

            // All the signals above are bound whatever the flag says, so code that injects them
            // still resolves. With the flag off, this returns before any command is routed, and
            // dispatching StartMiniGameBombStrikeSignal or TransitionToMiniGameBombStrikeSignal
            // then runs nothing from this context.
            if (!LoginResponseContainer.IsBombStrikeFeatureEnabled)
                return;

            // Starting runs only the initiate command. The transition, load-and-play and
            // completion steps run from the separate transition signal's sequence below.
            commandBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.StartMiniGameBombStrikeSignal>().
                To<InitiateBombStrikeMiniGameCommand>();

            commandBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.MiniGames.TransitionToMiniGameBombStrikeSignal>().
                InSequence().To<TransitionToBombStrikeMiniGameCommand>()
                .To<LoadAndPlayMiniGameBombStrikeCommand>().To<CompleteMiniGameBombStrikeCommand>();
        }
    }
}
