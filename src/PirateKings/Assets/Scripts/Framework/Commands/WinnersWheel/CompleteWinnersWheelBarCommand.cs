/*
 * Runs the completed bar's sequence in order. First the full-bar animation plays, then the
 * campaign is initiated again, and once initiation reports it has ended, the completion flow's end
 * is signalled. The command stays retained across these asynchronous steps and is released only
 * from OnNextBarReady. If the animation fails, the flow's end is still signalled before the
 * command fails.
 */
using System;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Signals.WinnersWheel;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.WinnersWheel
{
    /// <summary>
    /// Plays the full bar, then starts the campaign again for its next bar (or its end), and
    /// signals the end of the completion flow once that is done.
    /// </summary>
    public class CompleteWinnersWheelBarCommand : Command
    {
        [Inject]
        public IWinnersWheelViewManager WinnersWheelViewManager { get; set; }

        [Inject]
        public InitiateWinnersWheelCampaignSignal InitiateWinnersWheelCampaignSignal { get; set; }

        [Inject]
        public WinnersWheelInitiationEndedSignal WinnersWheelInitiationEndedSignal { get; set; }

        [Inject]
        public WinnersWheelCompletionFlowEndedSignal WinnersWheelCompletionFlowEndedSignal { get; set; }

        public override void Execute()
        {
            Retain();
            WinnersWheelViewManager.PlayFullBarAnimation()
                .Catch(OnFailed)
                .Done(StartNextBar);
        }

        private void StartNextBar()
        {
            // The listener is added before the dispatch so an initiation that ends within the
            // dispatch still reaches OnNextBarReady. AddOnce keeps later initiations from calling
            // it again.
            WinnersWheelInitiationEndedSignal.AddOnce(OnNextBarReady);
            InitiateWinnersWheelCampaignSignal.Dispatch();
        }

        private void OnNextBarReady()
        {
            // The flow-ended signal goes out before Release, so listeners run while the command is
            // still retained.
            WinnersWheelCompletionFlowEndedSignal.Dispatch();
            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.WinnersWheel);
            // The flow-ended signal is sent on the failure path as well, so it is dispatched
            // whether the animation succeeds or not.
            WinnersWheelCompletionFlowEndedSignal.Dispatch();
            Fail();
        }
    }
}
