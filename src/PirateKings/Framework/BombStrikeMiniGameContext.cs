using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using PirateKings.Framework.Services.MiniGame.BombStrike;
using PirateKings.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;

namespace PirateKings.Framework
{
    /// <summary>
    /// Context of the bomb strike game's scene. It makes the scene's managers and services held by
    /// its context view injectable here, binds the hit and prize signals and mediates the items
    /// and the tutorial popup. The map data, the bomb strike service and the game's end signals
    /// come from other contexts.
    /// </summary>
    public class BombStrikeMiniGameContext : BaseMvcsContext
    {
        private readonly BombStrikeMiniGameContextView _view;

        public BombStrikeMiniGameContext(BombStrikeMiniGameContextView view) : base(view)
        {
            _view = view;
        }

        protected override void MapBindings()
        {
            base.MapBindings();
            BindServices();
            BindSignals();
            BindViewsToMediators();
        }

        private void BindServices()
        {
            injectionBinder.Bind<IBombStrikeMiniGameManager>().ToValue(_view.MiniGameManager).ToSingleton();
            injectionBinder.Bind<IBombStrikeMapBuilderService>().ToValue(_view.MapBuilderService).ToSingleton();
            injectionBinder.Bind<IBombStrikeUiComponentsService>().ToValue(_view.UiComponentsService).ToSingleton();
            injectionBinder.Bind<IBombStrikeFxManager>().ToValue(_view.FxManager).ToSingleton();
            injectionBinder.Bind<IBombStrikeBombsIndicator>().ToValue(_view.BombsIndicator).ToSingleton();
        }

        private void BindSignals()
        {
            injectionBinder.Bind<BombStrikeHitItemSignal>().ToSingleton();
            injectionBinder.Bind<BombStrikeDisplayPrizeSignal>().ToSingleton();
        }

        private void BindViewsToMediators()
        {
            mediationBinder.Bind<DamageableItemView>().To<DamageableItemMediator>();
            mediationBinder.Bind<BombStrikeTutorialPopupView>().To<BombStrikeTutorialPopupMediator>();
        }
    }
}
