/*
 * Retains the command and subscribes once to the bomb strike played signal. It then loads the
 * BombStrike scene and disables the launcher camera. The played signal releases the command. A
 * load failure instead logs, unsubscribes, disables the launcher camera, dispatches the end signal
 * and fails the command.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Loads the bomb strike scene, uncovers it and waits until the game reports it was played. A
    /// scene that fails to load ends the game and fails the sequence.
    /// </summary>
    public class LoadAndPlayMiniGameBombStrikeCommand : Command
    {
        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IGameCameraService CameraService { get; set; }

        [Inject]
        public BombStrikeMiniGamePlayedSignal BombStrikeMiniGamePlayedSignal { get; set; }

        [Inject]
        public EndMiniGameBombStrikeSignal EndMiniGameBombStrikeSignal { get; set; }

        public override void Execute()
        {
            Retain();
            // Added before the load starts; OnFail removes it so a later played signal cannot
            // release a command that has already failed.
            BombStrikeMiniGamePlayedSignal.AddOnce(OnMiniGamePlayed);

            MiniGameManager.LoadMiniGame(MiniGameNameType.BombStrike)
                .Catch(OnFail)
                .Done(() => CameraService.DisableCameras(GameCameraType.MinigameLauncher));
        }

        /// <summary>
        /// Release comes only from the played signal, so the command stays alive for as long as the
        /// game is played.
        /// </summary>
        private void OnMiniGamePlayed()
        {
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
            BombStrikeMiniGamePlayedSignal.RemoveListener(OnMiniGamePlayed);
            CameraService.DisableCameras(GameCameraType.MinigameLauncher);
            EndMiniGameBombStrikeSignal.Dispatch();
            Fail();
        }
    }
}
