/*
 * Retains the command while the Pinata scene unloads. On success it dispatches the end signal with
 * true and releases the command. On failure it logs the error, dispatches the end signal with
 * false and fails the command.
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
    /// Unloads the piñata scene and ends the game, with success when the scene went away.
    /// </summary>
    public class CompleteMgapPinataCommand : Command
    {
        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public EndMiniGameAfterPurchasePinataSignal EndMiniGameAfterPurchasePinataSignal { get; set; }

        public override void Execute()
        {
            Retain();
            // The end signal waits for this promise, so on success its listeners run after the
            // scene has been unloaded.
            MiniGameManager.UnloadMiniGame(MiniGameNameType.Pinata)
                .Catch(OnFail)
                .Done(OnUnloaded);
        }

        private void OnUnloaded()
        {
            EndMiniGameAfterPurchasePinataSignal.Dispatch(true);
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to unload the pinata game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchasePinata);
            // The end signal is still sent, with false, so listeners learn the game ended without
            // a clean unload.
            EndMiniGameAfterPurchasePinataSignal.Dispatch(false);
            Fail();
        }
    }
}
