/*
 * Subscribes once to the played signal, then chains the scene load, the start popup and the
 * uncover-leaves animation. The command is released only when the played signal fires. Because
 * _isSceneLoaded is set as soon as the load resolves, a failure of the popup or the animation
 * unloads the scene, while a failed load does not. OnFail also drops the listener, turns the
 * launcher camera off and dispatches the end signal.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Loads the pick-until-fail scene under the leaves, shows the start popup and uncovers the
    /// board once it is closed, then waits until the game has been played. A failed step unloads
    /// the scene and ends the game.
    /// </summary>
    public class LoadAndPlayMiniGamePickUntilFailCommand : Command
    {
        /// <summary>
        /// Set inside the first Then, before the popup is shown; OnFail unloads the scene only when
        /// it is true.
        /// </summary>
        private bool _isSceneLoaded;

        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public PickUntilFailMiniGamePlayedSignal PickUntilFailMiniGamePlayedSignal { get; set; }

        [Inject]
        public EndMiniGamePickUntilFailSignal EndMiniGamePickUntilFailSignal { get; set; }

        public override void Execute()
        {
            Retain();
            PickUntilFailMiniGamePlayedSignal.AddOnce(OnPlayed);
            MiniGameManager.LoadMiniGame(MiniGameNameType.PickUntilFail)
                .Then(() =>
                {
                    _isSceneLoaded = true;
                    // The next step waits on this popup's promise, so the leaves are uncovered
                    // only after it resolves.
                    return MiniGameFxManager.ShowMiniGameStartPopup();
                })
                .Then(() => MiniGameFxManager.PlayUncoverLeavesAnimation())
                .Catch(OnFail)
                .Done();
        }

        private void OnPlayed()
        {
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to play the pick-until-fail game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGamePickUntilFail);
            PickUntilFailMiniGamePlayedSignal.RemoveListener(OnPlayed);
            if (_isSceneLoaded)
            {
                MiniGameManager.UnloadMiniGame(MiniGameNameType.PickUntilFail);
            }
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(false);
            EndMiniGamePickUntilFailSignal.Dispatch();
            Fail();
        }
    }
}
