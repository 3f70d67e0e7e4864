/*
 * Chains three promise steps: the close-doors animation, the unload of the
 * GiftAfterPurchase3Chests scene, then the open-doors animation. Both the completion path and the
 * failure path go through EndGame, which turns off the launcher camera and dispatches the end
 * signal. Completion then releases the command; failure logs the error and fails it.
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
    /// Last step of the three-chests game: unloads its scene behind the closed doors, opens them,
    /// turns the launcher camera off and ends the game, whether the steps succeed or not.
    /// </summary>
    public class CompleteMgap3ChestsCommand : Command
    {
        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public EndMiniGameAfterPurchase3ChestsSignal EndMiniGameAfterPurchase3ChestsSignal { get; set; }

        public override void Execute()
        {
            // Retained so the command lives until the animation chain settles.
            Retain();
            MiniGameFxManager.PlayCloseDoorsAnimation()
                .Then(() => MiniGameManager.UnloadMiniGame(MiniGameNameType.GiftAfterPurchase3Chests))
                .Then(() => MiniGameFxManager.PlayOpenDoorsAnimation())
                .Catch(OnFail)
                .Done(OnCompleted);
        }

        private void OnCompleted()
        {
            EndGame();
            Release();
        }

        /// <summary>
        /// Logs under the three-chests category and still ends the game, so listeners of the end
        /// signal run even after a failed step.
        /// </summary>
        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to complete the three-chests game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchase3Chests);
            EndGame();
            Fail();
        }

        private void EndGame()
        {
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(false);
            EndMiniGameAfterPurchase3ChestsSignal.Dispatch();
        }
    }
}
