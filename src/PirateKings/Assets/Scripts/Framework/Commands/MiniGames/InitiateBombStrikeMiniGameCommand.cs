using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Fetches the player's bomb strike map and starts the game with it. While a mini-game runs
    /// nothing is fetched; a failed fetch fails the command and no game starts.
    /// </summary>
    public class InitiateBombStrikeMiniGameCommand : Command
    {
        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IBombStrikeService BombStrikeService { get; set; }

        public override void Execute()
        {
            if (MiniGameManager.IsMiniGameRunning)
            {
                return;
            }

            Retain();
            BombStrikeService.GetItemsData()
                .Catch(OnFail)
                .Done(StartMiniGame);
        }

        private void StartMiniGame(BombStrikeMiniGameData miniGameData)
        {
            MiniGameManager.StartMiniGame(new StartBombStrikeMiniGameRequest(miniGameData));
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
            Fail();
        }
    }
}
