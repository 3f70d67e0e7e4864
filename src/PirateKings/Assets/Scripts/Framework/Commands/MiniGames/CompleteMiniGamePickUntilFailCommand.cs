/*
 * Ends a pick-until-fail game with a promise chain: leaves cover the screen, the game's scene
 * unloads beneath them, and then the leaves are uncovered, in that order. The command is held open
 * while the chain runs. OnCompleted releases it, while OnFail logs the error and fails it. Each of
 * them runs EndGame, which turns off the launcher camera and dispatches the end signal.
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
    /// Last step of a pick-until-fail game: unloads its scene under the leaves, uncovers the
    /// screen, turns the launcher camera off and ends the game, whether the steps succeed or not.
    /// </summary>
    public class CompleteMiniGamePickUntilFailCommand : Command
    {
        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public EndMiniGamePickUntilFailSignal EndMiniGamePickUntilFailSignal { get; set; }

        public override void Execute()
        {
            // Keeps the command alive until the asynchronous chain reaches OnCompleted or OnFail.
            Retain();
            MiniGameFxManager.PlayCoverLeavesAnimation()
                .Then(() => MiniGameManager.UnloadMiniGame(MiniGameNameType.PickUntilFail))
                .Then(() => MiniGameFxManager.PlayUncoverLeavesAnimation())
                .Catch(OnFail)
                .Done(OnCompleted);
        }

        private void OnCompleted()
        {
            EndGame();
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to complete the pick-until-fail game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGamePickUntilFail);
            EndGame();
            Fail();
        }

        /// <summary>
        /// Shared by both endings, so listeners of the end signal are told whatever the outcome.
        /// </summary>
        private void EndGame()
        {
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(false);
            EndMiniGamePickUntilFailSignal.Dispatch();
        }
    }
}
