/*
 * Turns the launcher camera on and plays the teaser animation. Both the end and a failure go
 * through EndTeaser, which turns the camera off and dispatches the end-tease signal. The end
 * releases the command; a failure logs under the pick-until-fail category and fails it.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.MiniGames
{
    /// <summary>
    /// Plays the pick-until-fail teaser through the launcher camera and ends the teaser when it is
    /// over, or when it fails.
    /// </summary>
    public class TeaseMiniGamePickUntilFailCommand : Command
    {
        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public EndTeaseMiniGamePickUntilFailSignal EndTeaseMiniGamePickUntilFailSignal { get; set; }

        public override void Execute()
        {
            // Retained for as long as the teaser animation runs.
            Retain();
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(true);
            MiniGameFxManager.PlayTeaserAnimation()
                .Catch(OnFail)
                .Done(OnTeaserEnded);
        }

        private void OnTeaserEnded()
        {
            EndTeaser();
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Failed to play the pick-until-fail teaser: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGamePickUntilFail);
            EndTeaser();
            Fail();
        }

        /// <summary>
        /// Called on both paths, so the camera turned on in Execute is switched off again whether
        /// the teaser ends or fails.
        /// </summary>
        private void EndTeaser()
        {
            MiniGameFxManager.SetMiniGameLauncherCameraEnabled(false);
            EndTeaseMiniGamePickUntilFailSignal.Dispatch();
        }
    }
}
