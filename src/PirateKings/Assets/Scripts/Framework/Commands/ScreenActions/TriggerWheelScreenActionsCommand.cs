/*
 * Takes the front action off the wheel screen queue and starts what it needs: a popup, top bar
 * content, a mini game or a competition end dispatch. Some actions only finish later, when a popup
 * callback runs or a one-shot mini game end signal fires, so their ReportActionDone sits in a
 * captured closure. The other actions are reported done right after they are triggered. Execute
 * never calls Retain, so the command itself ends when the switch returns, and only the registered
 * callbacks carry the later reports.
 */
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Signals.Competitions;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.ScreenActions
{
    /// <summary>
    /// Runs the next action queued for the wheel screen and reports it done when it is over, which
    /// lets the queue run the one after it. An action with no handler here is reported done at once.
    /// </summary>
    public class TriggerWheelScreenActionsCommand : Command
    {
        [Inject] public IWheelScreenActionsQueue WheelScreenActionsQueue { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }
        [Inject] public IMiniGameManager MiniGameManager { get; set; }
        [Inject] public EndMiniGamePickUntilFailSignal EndPickUntilFailSignal { get; set; }
        [Inject] public EndMiniGameAfterPurchase3ChestsSignal EndThreeChestsSignal { get; set; }
        [Inject] public InitiateMiniGameAfterPurchasePinataSignal InitiatePinataSignal { get; set; }
        [Inject] public EndMiniGameAfterPurchasePinataSignal EndPinataSignal { get; set; }
        [Inject] public HandleCompetitionEndSignal HandleCompetitionEndSignal { get; set; }

        public override void Execute()
        {
            // Every branch below arranges exactly one ReportActionDone for this same dequeued
            // value, either at once or from a callback.
            ScreenActionType action = WheelScreenActionsQueue.DequeueAction();
            switch (action)
            {
                case ScreenActionType.MissionTimerEnded:
                    // The report is passed inside the popup data, so the queue waits until the
                    // popup invokes that callback.
                    PopupManager.ShowPopup(PopupNamesType.MissionEnd,
                        new MissionTimerEndedPopupData(PopupTrigger.Session, () => WheelScreenActionsQueue.ReportActionDone(action)));
                    break;

                case ScreenActionType.TutorialEnd:
                    // The popup is only opened here and the action is reported on the next line,
                    // so the queue does not wait for the popup to close.
                    PopupManager.ShowPopup(PopupNamesType.TutorialEnd);
                    WheelScreenActionsQueue.ReportActionDone(action);
                    break;

                case ScreenActionType.ShowLeaderboard:
                    TopWoodBar.Show(TopWoodBarContentType.Leaderboard, "ScreenAction");
                    WheelScreenActionsQueue.ReportActionDone(action);
                    break;

                case ScreenActionType.PickUntilFail:
                    // The listener is added before the game starts so an end dispatched during
                    // start is still caught. AddOnce drops it after the first end, so later games
                    // of this kind do not report this action again.
                    EndPickUntilFailSignal.AddOnce(() => WheelScreenActionsQueue.ReportActionDone(action));
                    // The request is built from the pick-until-fail data kept in the stored login
                    // response.
                    MiniGameManager.StartMiniGame(new StartPickUntilFailRequest(LoginResponseContainer.LoginResponse.MgpufData));
                    break;

                case ScreenActionType.GiftAfterPurchase3Chests:
                    EndThreeChestsSignal.AddOnce(() => WheelScreenActionsQueue.ReportActionDone(action));
                    MiniGameManager.StartMiniGame(new StartMGAP3ChestsRequest());
                    break;

                case ScreenActionType.Pinata:
                    // The end signal's success flag is ignored, so the action is reported done
                    // whether the piñata game succeeded or not.
                    EndPinataSignal.AddOnce(isSuccess => WheelScreenActionsQueue.ReportActionDone(action));
                    InitiatePinataSignal.Dispatch();
                    break;

                // All three competition kinds share one dispatch, which always sets HasWonPrizes
                // to true.
                case ScreenActionType.TournamentEnd:
                case ScreenActionType.ChallengeEnd:
                case ScreenActionType.RaceCompetitionEnd:
                    HandleCompetitionEndSignal.Dispatch(new HandleCompetitionEndSignalParam { HasWonPrizes = true });
                    WheelScreenActionsQueue.ReportActionDone(action);
                    break;

                default:
                    // An unknown action is logged as a warning rather than an error.
                    Debugger.Log("No wheel screen handler for " + action, Debugger.LogLevelType.Warn);
                    WheelScreenActionsQueue.ReportActionDone(action);
                    break;
            }
        }
    }
}
