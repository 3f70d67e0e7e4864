using strange.extensions.context.impl;
using PirateKings.Framework.Services;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// The main scene's mini-game launcher: its context shares the fx manager held here and runs
    /// the mini-games' start signals.
    /// </summary>
    public class MiniGameLauncherContextView : ContextView
    {
        [SerializeField]
        private MiniGameFxManager _miniGameFxManager;

        public MiniGameFxManager MiniGameFxManager
        {
            get { return _miniGameFxManager; }
        }

        private void Awake()
        {
            var launcherContext = new MiniGameLauncherContext(this, _miniGameFxManager);
            context = launcherContext;
            launcherContext.Start();
            launcherContext.Launch();
        }
    }
}
