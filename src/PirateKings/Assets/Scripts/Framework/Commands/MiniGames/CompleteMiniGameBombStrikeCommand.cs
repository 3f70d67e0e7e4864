using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Unloads the bomb strike scene, claims the prizes won and plays them onto the main screen,
    /// then ends the game. A failed step still ends the game and fails the command.
    /// </summary>
    public class CompleteMiniGameBombStrikeCommand : Command
    {
        [Inject]
        public IMiniGameManager MiniGameManager { get; set; }

        [Inject]
        public IBombStrikeService BombStrikeService { get; set; }

        [Inject]
        public IBombStrikeClaimPrizeAnimation ClaimPrizeAnimation { get; set; }

        [Inject]
        public EndMiniGameBombStrikeSignal EndMiniGameBombStrikeSignal { get; set; }

        public override void Execute()
        {
            Retain();

            MiniGameManager.UnloadMiniGame(MiniGameNameType.BombStrike)
                .Then(() => BombStrikeService.ClaimPrizes())
                .Then(prizes => ClaimPrizeAnimation.Play(prizes))
                .Catch(OnFail)
                .Done(OnCompleted);
        }

        private void OnCompleted()
        {
            EndMiniGameBombStrikeSignal.Dispatch();
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
            EndMiniGameBombStrikeSignal.Dispatch();
            Fail();
        }
    }
}
