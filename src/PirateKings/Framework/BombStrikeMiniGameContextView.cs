using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Services.MiniGame.BombStrike;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// Root of the bomb strike game's scene; the scene's views sit under it and register with its
    /// context.
    /// </summary>
    public class BombStrikeMiniGameContextView : ContextView
    {
        [SerializeField]
        private BombStrikeMiniGameManager _miniGameManager;

        [SerializeField]
        private BombStrikeMapBuilderService _mapBuilderService;

        [SerializeField]
        private BombStrikeUiComponentsService _uiComponentsService;

        [SerializeField]
        private BombStrikeFxManager _fxManager;

        [SerializeField]
        private BombStrikeBombsIndicator _bombsIndicator;

        public BombStrikeMiniGameManager MiniGameManager => _miniGameManager;
        public BombStrikeMapBuilderService MapBuilderService => _mapBuilderService;
        public BombStrikeUiComponentsService UiComponentsService => _uiComponentsService;
        public BombStrikeFxManager FxManager => _fxManager;
        public BombStrikeBombsIndicator BombsIndicator => _bombsIndicator;

        private void Awake()
        {
            // Built in Awake so the bindings exist before the views under this object register.
            var bombStrikeContext = new BombStrikeMiniGameContext(this);
            context = bombStrikeContext;
            bombStrikeContext.Start();
            bombStrikeContext.Launch();
        }
    }
}
