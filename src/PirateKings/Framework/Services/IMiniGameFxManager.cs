/*
 * Plays the transitions and popups around mini games. Every Play method returns a promise, so
 * steps can be chained. CoverLeavesInstantly, the camera toggle and the end popup show and hide
 * calls return nothing to wait on.
 */
using RSG;

namespace PirateKings.Framework.Services
{
    public interface IMiniGameFxManager
    {
        IPromise          PlayTeaserAnimation();
        IPromise          PlayBlast();
        void              SetMiniGameLauncherCameraEnabled(bool isEnabled);
        IPromise          PlayEnterMiniGameAnimation();
        IPromise          PlayCoverLeavesAnimation();
        IPromise          PlayUncoverLeavesAnimation();
        IPromise          PlayCoverRaceAnimation();
        IPromise          PlayUncoverRaceAnimation();
        IPromise          PlayCloseDoorsAnimation();
        IPromise          PlayOpenDoorsAnimation();
        void              CoverLeavesInstantly();
        IPromise          ShowMiniGameStartPopup();
        /// <summary>
        /// Takes the cash balance as a long together with PickUntilFail data; unlike
        /// ShowMiniGameStartPopup, it returns no promise.
        /// </summary>
        void              ShowMiniGameEndPopup(long currentCashBalance, PirateKings.Framework.DataTypes.MiniGames.PickUntilFail.MiniGamePickUntilFailData data);
        void              HideMiniGameEndPopup();
        IPromise          PlayMiniGameEndPopupClaimAnimation();
        IPromise          PlayMissionLoaderAnimation();
        IPromise          StopMissionLoaderAnimation();
    }
}
