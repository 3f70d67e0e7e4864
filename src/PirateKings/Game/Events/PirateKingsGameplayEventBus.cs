/*
 * Carries gameplay notifications to subscribers: the login response, the server's reply to a
 * language change, and the start of an attack sequence. Each Report method invokes its event
 * synchronously and does nothing when nobody has subscribed. Subscribers therefore run before the
 * Report call returns, and an exception thrown by one stops the rest.
 */
using System;
using Assets.Scripts.Web_Service.ServerObjects.Responses;

namespace PirateKings.Game.Events
{
    public class PirateKingsGameplayEventBus : IPirateKingsGameplayEventBus
    {
        public event Action HideTopRightMenu;
        public event Action ShowTopRightMenu;
        public event Action PromotinalNavButtonShowRequest;
        public event Action UpdateRemaningVideosToday;
        public event Action<bool> InAppPurchaseComplete;
        public event Action<LoginResponse> OnLoggedIn;
        public event Action<SetLanguageResponse> ServerLanguageSet;
        public event Action<string> AttackSequenceStarted;
        public event Action<TransitionManager.TransitionState, TransitionManager.TransitionState> CameraTransitionStart;
        public event Action<TransitionManager.TransitionState> CameraTransitionEnd;
        public event Action<TutorialManager.TutorialState, TutorialManager.TutorialState> TutorialStateChanged;

        public void ReportLoggedIn(LoginResponse loginResponse)
        {
            OnLoggedIn?.Invoke(loginResponse);
        }

        public void ReportServerLanguageSet(SetLanguageResponse response)
        {
            ServerLanguageSet?.Invoke(response);
        }

        /// <summary>
        /// The string passed along is the pirate avatar id.
        /// </summary>
        public void ReportAttackSequenceStarted(string pirateAvatarId)
        {
            AttackSequenceStarted?.Invoke(pirateAvatarId);
        }
    }
}
