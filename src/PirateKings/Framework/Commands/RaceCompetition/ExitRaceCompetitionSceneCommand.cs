using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Competitions;
using PirateKings.Game.Gameplay;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.RaceCompetition
{
    /// <summary>
    /// Leaves the race: covers the screen, unloads the race scene and uncovers it. When the race
    /// ended and its end was not handled in the scene, the end is handled here with no prize
    /// shown.
    /// </summary>
    public class ExitRaceCompetitionSceneCommand : Command
    {
        private readonly ExitRaceCompetitionSignalParam _param;

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public HandleCompetitionEndSignal HandleCompetitionEndSignal { get; set; }

        public ExitRaceCompetitionSceneCommand(ExitRaceCompetitionSignalParam param)
        {
            _param = param;
        }

        public override void Execute()
        {
            Retain();
            MiniGameFxManager.PlayCoverRaceAnimation()
                .Then(() => PirateKingsSceneManager.UnloadScene(LoadRaceCompetitionSceneCommand.RACE_SCENE_INDEX))
                .Then(() => MiniGameFxManager.PlayUncoverRaceAnimation())
                .Catch(OnFailed)
                .Done(OnExited);
        }

        private void OnExited()
        {
            if (_param.ShouldHandleRaceEnd)
            {
                HandleCompetitionEndSignal.Dispatch(new HandleCompetitionEndSignalParam { HasWonPrizes = false, IsOnLoginFlow = _param.IsOnLoginFlow });
            }
            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.RaceCompetition);
            Fail();
        }
    }
}
