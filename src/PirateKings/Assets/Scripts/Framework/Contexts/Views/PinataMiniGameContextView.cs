/*
 * Root of the piñata scene. It holds the game manager, the FX manager, the UI manager and the
 * piñata view, all assigned in the inspector and exposed read-only. In Awake it creates the piñata
 * context with itself, stores it in the inherited context field and then starts and launches it.
 * The context reads the managers through these getters, so the fields must be assigned in the
 * scene before Awake runs.
 */
using PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Contexts.Views
{
    /// <summary>
    /// The piñata scene's root: holds the game's managers and its piñata, and starts the piñata
    /// context that binds them.
    /// </summary>
    public class PinataMiniGameContextView : ContextView
    {
        /// <summary>
        /// These fields have no setters here. Only the inspector assigns them.
        /// </summary>
        [SerializeField] private PinataMiniGameManager _pinataMiniGameManager;
        [SerializeField] private PinataMiniGameFxManager _pinataMiniGameFxManager;
        [SerializeField] private PinataMiniGameUIManager _pinataMiniGameUiManager;
        [SerializeField] private PinataMiniGamePinataView _pinataMiniGamePinataView;

        public PinataMiniGameManager PinataMiniGameManager
        {
            get { return _pinataMiniGameManager; }
        }

        public PinataMiniGameFxManager PinataMiniGameFxManager
        {
            get { return _pinataMiniGameFxManager; }
        }

        public PinataMiniGameUIManager PinataMiniGameUiManager
        {
            get { return _pinataMiniGameUiManager; }
        }

        public PinataMiniGamePinataView PinataMiniGamePinataView
        {
            get { return _pinataMiniGamePinataView; }
        }

        private void Awake()
        {
            var pinataMiniGameContext = new PinataMiniGameContext(this);
            // The context is stored before Start and Launch so the view already refers to it
            // during startup.
            context = pinataMiniGameContext;
            pinataMiniGameContext.Start();
            pinataMiniGameContext.Launch();
        }
    }
}
