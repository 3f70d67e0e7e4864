/*
 * Drives the double hit powerup panel. On register it subscribes to the view's watch button, the
 * incentive manager's video events and the data manager's activation event. It then shows the
 * stored powerup once loading settles. A watch click sets a flag and plays a rewarded video. A
 * show failure clears the flag. A completed video with the flag still set clears it and asks the
 * client to activate the double hit. Each later activation of this type shows the powerup again.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Managers.IncentiveManager;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Powerups
{
    /// <summary>
    /// Shows the player's double hit. Watch plays a rewarded video; a video watched to its end asks
    /// the server for the double hit, and its reply shows it active.
    /// </summary>
    public class DoubleHitPowerupMediator : Mediator
    {
        [Inject] public DoubleHitPowerupView View { get; set; }
        [Inject] public PowerupDataManager DataManager { get; set; }
        [Inject] public IIncentiveManager IncentiveManager { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        /// <summary>
        /// True only between this panel's watch click and that video's end or failure, so completed
        /// videos started from elsewhere are not credited here.
        /// </summary>
        private bool _isWatchingVideo;

        public override void OnRegister()
        {
            View.OnWatchButtonClick += OnWatchButtonClick;
            IncentiveManager.VideoWatchedCompletely += OnVideoWatchedCompletely;
            IncentiveManager.RewardedVideoShowFailEvent += OnVideoShowFailed;
            DataManager.PowerupActivated += OnPowerupActivated;
            DataManager.Load().Then(ShowPowerup);
        }

        public override void OnRemove()
        {
            View.OnWatchButtonClick -= OnWatchButtonClick;
            IncentiveManager.VideoWatchedCompletely -= OnVideoWatchedCompletely;
            IncentiveManager.RewardedVideoShowFailEvent -= OnVideoShowFailed;
            DataManager.PowerupActivated -= OnPowerupActivated;
        }

        private void ShowPowerup()
        {
            // The as cast gives null when the stored powerup is missing or of another class, and
            // the view then keeps what it already showed.
            var powerup = DataManager.Get(PowerupType.DoubleHit) as DoubleHitPowerup;
            if (powerup != null)
            {
                View.SetPowerup(powerup);
            }
        }

        private void OnPowerupActivated(PowerupType type)
        {
            if (type == PowerupType.DoubleHit)
            {
                ShowPowerup();
            }
        }

        private void OnWatchButtonClick()
        {
            _isWatchingVideo = true;
            IncentiveManager.PlayVideo();
        }

        private void OnVideoShowFailed(IronSourceError error)
        {
            _isWatchingVideo = false;
        }

        private void OnVideoWatchedCompletely(int reward, IronSourcePlacement placement)
        {
            if (!_isWatchingVideo)
            {
                return;
            }

            // Cleared before the request so a second completion event cannot send another one.
            _isWatchingVideo = false;
            CkmClient.ActivateDoubleHitPowerup(null);
        }
    }
}
