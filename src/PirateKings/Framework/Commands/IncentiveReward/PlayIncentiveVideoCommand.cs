using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.IncentiveReward;
using PirateKings.Managers.IncentiveManager;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.IncentiveReward
{
    /// <summary>
    /// Plays a rewarded video at the signal's placement. A video watched to its end pays its spins
    /// and shows the free chest; a video that cannot be shown brings the no-video popup. The command
    /// stays retained until the video is over.
    /// </summary>
    public class PlayIncentiveVideoCommand : Command
    {
        [Inject] public PlayIncentiveVideoSignal PlayIncentiveVideoSignal { get; set; }
        [Inject] public IIncentiveManager IncentiveManager { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        [Inject] public UpdateIncetiveRewardSignal UpdateIncetiveRewardSignal { get; set; }

        public override void Execute()
        {
            Retain();
            IncentiveManager.VideoWatchedCompletely += OnVideoWatchedCompletely;
            IncentiveManager.RewardedVideoClosed += OnRewardedVideoClosed;
            IncentiveManager.RewardedVideoShowFailEvent += OnRewardedVideoShowFailed;
            IncentiveManager.PlayVideo(PlayIncentiveVideoSignal.Placement.ToString());
        }

        private void OnVideoWatchedCompletely(int spinsAward, IronSourcePlacement placement)
        {
            UpdateIncetiveRewardSignal.PrizeType = ChestsTriggerController.ChestPrizeType.Spins;
            UpdateIncetiveRewardSignal.Amount = spinsAward;
            UpdateIncetiveRewardSignal.Dispatch();
            PopupManager.ShowPopup(PopupNamesType.IncentiveChestPopup);
            Finish();
        }

        private void OnRewardedVideoClosed(bool isClosed)
        {
            Finish();
        }

        private void OnRewardedVideoShowFailed(IronSourceError error)
        {
            PopupManager.ShowPopup(PopupNamesType.NoFreeChestVideo);
            Finish();
        }

        private void Finish()
        {
            IncentiveManager.VideoWatchedCompletely -= OnVideoWatchedCompletely;
            IncentiveManager.RewardedVideoClosed -= OnRewardedVideoClosed;
            IncentiveManager.RewardedVideoShowFailEvent -= OnRewardedVideoShowFailed;
            Release();
        }
    }
}
