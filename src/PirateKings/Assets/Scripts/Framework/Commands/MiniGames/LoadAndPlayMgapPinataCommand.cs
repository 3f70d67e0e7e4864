using System;
using PirateKings.Assets.Scripts.Framework.Contexts.Views;
using PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Loads the piñata scene and plays the game through its manager until the time is up and the
    /// game is closed. A failed step unloads the scene and ends the game without success.
    /// </summary>
    public class LoadAndPlayMgapPinataCommand : Command
    {
        private bool _isSceneLoaded;
        private IPinataMiniGameManager _pinataMiniGameManager;

        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public EndMiniGameAfterPurchasePinataSignal EndMiniGameAfterPurchasePinataSignal { get; set; }

        public override void Execute()
        {
            Retain();
            MiniGameManager.LoadMiniGame(MiniGameNameType.Pinata)
                .Then(() =>
                {
                    _isSceneLoaded = true;
                    _pinataMiniGameManager = FindPinataMiniGameManager();
                    return _pinataMiniGameManager.OpenPinataMiniGame();
                })
                .Then(() => _pinataMiniGameManager.PlayMiniGame())
                .Then(() => _pinataMiniGameManager.ShowMiniGameEndedAnimation())
                .Then(() => _pinataMiniGameManager.ClosePinataMiniGame())
                .Then(() => _pinataMiniGameManager.LogMiniGameEnd())
                .Catch(OnFail)
                .Done(Release);
        }

        /// <summary>
        /// The piñata's managers are bound in the context of the scene just loaded.
        /// </summary>
        private static IPinataMiniGameManager FindPinataMiniGameManager()
        {
            var contextView = UnityEngine.Object.FindObjectOfType<PinataMiniGameContextView>();
            return ((IStrangeBaseContext)contextView.context).GetInstance<IPinataMiniGameManager>();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to play the pinata game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchasePinata);
            if (_isSceneLoaded)
            {
                MiniGameManager.UnloadMiniGame(MiniGameNameType.Pinata);
            }
            EndMiniGameAfterPurchasePinataSignal.Dispatch(false);
            Fail();
        }
    }
}
