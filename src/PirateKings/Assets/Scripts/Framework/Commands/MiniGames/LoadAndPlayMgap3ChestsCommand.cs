/*
 * Execute subscribes OnPlayed to the played signal once and turns the launcher camera on. It then
 * chains closing the doors, loading the scene and opening the doors. The command stays retained
 * past the animations and is released only when the played signal fires. On failure, OnFail
 * removes the listener, unloads the scene if it was loaded, turns the camera off and dispatches
 * the end signal.
 */
using System;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Closes the launcher's doors, loads the three-chests scene behind them and opens them, then
    /// waits until the chests have been played. A failed step unloads the scene and ends the game.
    /// </summary>
    public class LoadAndPlayMgap3ChestsCommand : Command
    {
        /// <summary>
        /// Becomes true once the scene load has resolved; OnFail reads it to decide whether there
        /// is a scene to unload.
        /// </summary>
        private bool _isSceneLoaded;

        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public MiniGameAfterPurchase3ChestsPlayedSignal MiniGameAfterPurchase3ChestsPlayedSignal { get; set; }

        [Inject]
        public EndMiniGameAfterPurchase3ChestsSignal EndMiniGameAfterPurchase3ChestsSignal { get; set; }

        public override void Execute()
        {
            Retain();
            // Subscribed before any step runs. AddOnce drops the listener after its first
            // dispatch.
            MiniGameAfterPurchase3ChestsPlayedSignal.AddOnce(OnPlayed);
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(true);
            MiniGameFxManager.PlayCloseDoorsAnimation()
                .Then(() => MiniGameManager.LoadMiniGame(MiniGameNameType.GiftAfterPurchase3Chests))
                .Then(() =>
                {
                    _isSceneLoaded = true;
                    return MiniGameFxManager.PlayOpenDoorsAnimation();
                })
                .Catch(OnFail)
                .Done();
        }

        private void OnPlayed()
        {
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to play the three-chests game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchase3Chests);
            MiniGameAfterPurchase3ChestsPlayedSignal.RemoveListener(OnPlayed);
            if (_isSceneLoaded)
            {
                MiniGameManager.UnloadMiniGame(MiniGameNameType.GiftAfterPurchase3Chests);
            }
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(false);
            EndMiniGameAfterPurchase3ChestsSignal.Dispatch();
            Fail();
        }
    }
}
