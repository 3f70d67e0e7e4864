/*
 * Only three events here have Report methods: logged in, server language set and attack sequence
 * started. The other events are declared for subscribers without a matching reporter in this
 * interface.
 */
using System;
using Assets.Scripts.Web_Service.ServerObjects.Responses;

namespace PirateKings.Game.Events
{
    /// <summary>
    /// Gameplay events shared by views and services that injection does not join.
    /// </summary>
    public interface IPirateKingsGameplayEventBus
    {
        event Action HideTopRightMenu;
        event Action ShowTopRightMenu;
        event Action PromotinalNavButtonShowRequest;
        event Action UpdateRemaningVideosToday;
        event Action<bool> InAppPurchaseComplete;
        event Action<LoginResponse> OnLoggedIn;
        event Action<SetLanguageResponse> ServerLanguageSet;
        /// <summary>
        /// ReportAttackSequenceStarted passes the pirate avatar id as this event's string.
        /// </summary>
        event Action<string> AttackSequenceStarted;
        event Action<TransitionManager.TransitionState, TransitionManager.TransitionState> CameraTransitionStart;
        event Action<TransitionManager.TransitionState> CameraTransitionEnd;
        event Action<TutorialManager.TutorialState, TutorialManager.TutorialState> TutorialStateChanged;

        void ReportLoggedIn(LoginResponse loginResponse);
        void ReportServerLanguageSet(SetLanguageResponse response);
        void ReportAttackSequenceStarted(string pirateAvatarId);
    }
}
