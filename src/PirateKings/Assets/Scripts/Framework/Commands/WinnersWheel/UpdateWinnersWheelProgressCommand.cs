/*
 * Animates the winners wheel bar to the spin's token count with the requested particle amount, but
 * only while the wheel is active. After the animation settles, a bar the spin completed fires the
 * completion signal, which starts the full-bar flow. The command stays retained during the
 * animation. A failure is logged under the winners wheel category and fails the command.
 */
using System;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Signals.WinnersWheel;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.WinnersWheel
{
    /// <summary>
    /// Fills the winners wheel bar up to the spin's tokens; a spin that completed the bar then
    /// starts the bar's completion.
    /// </summary>
    public class UpdateWinnersWheelProgressCommand : Command
    {
        private readonly WinnersWheelUpdateProgressSignalData _data;

        [Inject]
        public IWinnersWheelViewManager WinnersWheelViewManager { get; set; }

        [Inject]
        public CompleteWinnersWheelBarSignal CompleteWinnersWheelBarSignal { get; set; }

        public UpdateWinnersWheelProgressCommand(WinnersWheelUpdateProgressSignalData data)
        {
            _data = data;
        }

        public override void Execute()
        {
            // With no active wheel, the command returns without Retain. Nothing is animated, and a
            // completed bar is not signalled from here.
            if (!WinnersWheelViewManager.IsWinnersWheelActive)
            {
                return;
            }

            Retain();
            WinnersWheelViewManager.PlayUpdateProgress(_data.CurrentTokensAmount, _data.ParticlesAmountType)
                .Catch(OnFailed)
                .Done(OnProgressShown);
        }

        private void OnProgressShown()
        {
            // The completion signal is sent only after the progress animation, so the full-bar
            // sequence follows the fill.
            if (_data.IsBarCompleted)
            {
                CompleteWinnersWheelBarSignal.Dispatch();
            }
            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.WinnersWheel);
            Fail();
        }
    }
}
