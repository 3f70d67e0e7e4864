using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// First step of a pick-until-fail game: turns the launcher camera on, plays the enter
    /// animation and the blast, and covers the screen with leaves. A failed step ends the game.
    /// </summary>
    public class EnterMiniGamePickUntilFailCommand : Command
    {
        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public EndMiniGamePickUntilFailSignal EndMiniGamePickUntilFailSignal { get; set; }

        public override void Execute()
        {
            Retain();
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(true);
            MiniGameFxManager.PlayEnterMiniGameAnimation()
                .Then(() => MiniGameFxManager.PlayBlast())
                .Then(() => MiniGameFxManager.PlayCoverLeavesAnimation())
                .Catch(OnFail)
                .Done(Release);
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to enter the pick-until-fail game: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGamePickUntilFail);
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(false);
            EndMiniGamePickUntilFailSignal.Dispatch();
            Fail();
        }
    }
}
