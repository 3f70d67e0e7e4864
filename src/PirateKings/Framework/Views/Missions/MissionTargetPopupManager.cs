/*
 * Drives three mission popups (action, end-of-target and end-of-mission) through one shared
 * Animator. The Set methods fill the text fields. Each Show method fires a show trigger and
 * returns a promise, and each Hide method fires the matching hide trigger. Awake registers an
 * onExit callback on every hide state, so a Show promise settles only after the popup has gone
 * through its hide state, covering the whole show-to-hide cycle. The end-target and end-mission
 * Hide methods also raise click events, and the end-mission popup logs analytics on open and
 * close.
 */
using System;
using Experiments.PirateKings.Animation;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.Views.Missions
{
    public class MissionTargetPopupManager : MonoBehaviour, IMissionTargetPopupManager
    {
        #region fields

        //Animation triggers
        private const string SHOW_ACTION_POPUP_TRIGGER = "ShowTargetAction";
        /// <summary>
        /// These trigger names must match parameters on _popupsAnimator. If one is missing,
        /// TrySetTrigger fails and the Show methods resolve at once.
        /// </summary>
        private const string HIDE_ACTION_POPUP_TRIGGER = "HideTargetAction";
        private const string SHOW_END_TARGET_POPUP_TRIGGER = "ShowTargetEnd";
        private const string HIDE_END_TARGET_POPUP_TRIGGER = "HideTargetEnd";
        private const string SHOW_END_MISSION_POPUP_TRIGGER = "ShowMissionEnd";
        private const string HIDE_END_MISSION_POPUP_TRIGGER = "HideMissionEnd";

        //Animations names
        private const string SHOW_ACTION_POPUP_STATE_NAME = "ActionShow";
        /// <summary>
        /// Awake attaches callbacks using the hide state names. The show state names are not used
        /// in this class.
        /// </summary>
        private const string HIDE_ACTION_POPUP_STATE_NAME = "ActionHide";
        private const string SHOW_TARGET_END_STATE_NAME = "TargetEndShow";
        private const string HIDE_TARGET_END_STATE_NAME = "TargetEndHide";
        private const string SHOW_MISSION_END_STATE_NAME = "MissionEndShow";
        private const string HIDE_MISSION_END_STATE_NAME = "MissionEndHide";

        [Header("Popups")]
        [SerializeField]
        private Animator _popupsAnimator;

        [Space]
        [Header("Action Mission Popup")]
        [SerializeField]
        private TextMeshProUGUI _cardActionActionText;

        [SerializeField]
        private TextMeshProUGUI _cardActionStoryText;

        [Space]
        [Header("End Target Popup")]
        [SerializeField]
        private TextMeshProUGUI _cardEndTargetText;

        [SerializeField]
        private TextMeshProUGUI _cardEndTargetGoalCompleteText;

        [Space]
        [Header("End Mission Popup")]
        [SerializeField]
        private TextMeshProUGUI _cardEndMissionText;

        [SerializeField]
        private TextMeshProUGUI _cardEndMissionGoalCompleteText;

        /// <summary>
        /// Created in Awake and disposed in OnDestroy.
        /// </summary>
        private AnimatorEventTriggersController _popupAnimatorTriggerController;

        /// <summary>
        /// Each field holds the most recent promise for its popup. A new one replaces it only once
        /// the previous one is no longer pending.
        /// </summary>
        private Promise _showTargetActionAnimationEnded;
        private Promise _showEndTargetAnimationEnded;
        private Promise _showEndMissionAnimationEnded;

        public event Action EndTargetPopupButtonClicked;
        public event Action EndMissionPopupButtonClicked;

        #endregion

        #region unityHooks

        /// <summary>
        /// The callbacks read the promise fields when they fire, not when they are registered, so
        /// they always resolve whichever promise is current.
        /// </summary>
        protected void Awake()
        {
            AnimatorEventTriggerData[] popupDataArray =
            {
                new AnimatorEventTriggerData(
                                             HIDE_ACTION_POPUP_STATE_NAME,
                                             onEnter: null,
                                             onExit: OnShowActionPopupEnded
                                            ),
                new AnimatorEventTriggerData(
                                             HIDE_TARGET_END_STATE_NAME,
                                             onEnter: null,
                                             onExit: OnShowEndTargetPopupEnded
                                            ),
                new AnimatorEventTriggerData(
                                             HIDE_MISSION_END_STATE_NAME,
                                             onEnter: null,
                                             onExit: OnShowEndMissionPopupEnded
                                            )
            };
            _popupAnimatorTriggerController = new AnimatorEventTriggersController(_popupsAnimator, popupDataArray);
        }

        protected void OnDestroy()
        {
            _popupAnimatorTriggerController.Dispose();
        }

        #endregion

        #region targetActionPopup

        public void SetActionPopupText(string storyLine1Text, string storyLine2Text, string actionText)
        {
            _cardActionActionText.text = actionText;
            // The two story lines are joined with a platform newline by ConnectWithNewLine.
            _cardActionStoryText.text = ConnectWithNewLine(storyLine1Text, storyLine2Text);
        }

        public IPromise ShowActionPopup()
        {
            // A repeated Show during a running cycle returns the same promise and does not fire
            // the trigger a second time.
            if (_showTargetActionAnimationEnded.IsPending())
            {
                return _showTargetActionAnimationEnded;
            }

            _showTargetActionAnimationEnded = new Promise();
            // If the trigger cannot be set, no hide state will ever be exited, so the promise is
            // resolved here to keep callers from waiting forever.
            if (!_popupsAnimator.TrySetTrigger(SHOW_ACTION_POPUP_TRIGGER))
            {
                _showTargetActionAnimationEnded.SafeResolve();
            }

            return _showTargetActionAnimationEnded;
        }

        public void HideActionPopup()
        {
            // Nothing is resolved here. The show promise settles later, through the exit callback
            // of the hide state.
            _popupsAnimator.TrySetTrigger(HIDE_ACTION_POPUP_TRIGGER);
        }

        #endregion

        #region targetEndPopup

        public void SetEndTargetPopupText(string headerText, string goalCompleteLine1, string goalCompleteLine2)
        {
            _cardEndTargetText.text = headerText;
            _cardEndTargetGoalCompleteText.text = ConnectWithNewLine(goalCompleteLine1, goalCompleteLine2);
        }

        public IPromise ShowEndTargetPopup()
        {
            if (_showEndTargetAnimationEnded.IsPending())
            {
                return _showEndTargetAnimationEnded;
            }

            _showEndTargetAnimationEnded = new Promise();
            if (!_popupsAnimator.TrySetTrigger(SHOW_END_TARGET_POPUP_TRIGGER))
            {
                _showEndTargetAnimationEnded.SafeResolve();
            }

            return _showEndTargetAnimationEnded;
        }

        public void HideEndTargetPopup()
        {
            _popupsAnimator.TrySetTrigger(HIDE_END_TARGET_POPUP_TRIGGER);

            // The event fires as soon as the hide trigger is requested, whether or not it
            // succeeded, and before the hide animation finishes.
            EndTargetPopupButtonClicked.SafeInvoke();
        }

        #endregion

        #region endmissionPopup

        public void SetEndMissionPopupText(string missionGoalAction,
                                           string missionGoalCompleteLine1Text,
                                           string missiongoalCompleteLine2Text)
        {
            _cardEndMissionText.text = missionGoalAction;
            _cardEndMissionGoalCompleteText.text = ConnectWithNewLine(missionGoalCompleteLine1Text,
                                                                      missiongoalCompleteLine2Text);
        }

        public IPromise ShowEndMissionPopup()
        {
            if (_showEndMissionAnimationEnded.IsPending())
            {
                return _showEndMissionAnimationEnded;
            }

            _showEndMissionAnimationEnded = new Promise();
            if (!_popupsAnimator.TrySetTrigger(SHOW_END_MISSION_POPUP_TRIGGER))
            {
                _showEndMissionAnimationEnded.SafeResolve();
            }

            // Logged even when the trigger failed and the promise is already resolved. It is
            // skipped on the early return for a pending cycle, so one cycle logs one open.
            AnalyticsManager.LogPopupOpened(MessagePopup.PopupType.MissionFinished);

            return _showEndMissionAnimationEnded;
        }

        public void HideEndMissionPopup()
        {
            _popupsAnimator.TrySetTrigger(HIDE_END_MISSION_POPUP_TRIGGER);
            // Every Hide call logs a close, even without a matching open.
            AnalyticsManager.LogPopupClosed(MessagePopup.PopupType.MissionFinished);
            EndMissionPopupButtonClicked.SafeInvoke();
        }

        #endregion

        #region privateMethods

        /// <summary>
        /// Fired on exit from the ActionHide state, completing the promise returned by
        /// ShowActionPopup.
        /// </summary>
        private void OnShowActionPopupEnded()
        {
            _showTargetActionAnimationEnded.SafeResolve();
        }

        private void OnShowEndTargetPopupEnded()
        {
            _showEndTargetAnimationEnded.SafeResolve();
        }

        private void OnShowEndMissionPopupEnded()
        {
            _showEndMissionAnimationEnded.SafeResolve();
        }

        private string ConnectWithNewLine(string firstLine, string secondLine)
        {
            // string.Format treats a null argument as empty. For example, ("a", null) gives "a"
            // followed by Environment.NewLine, which is "\n" or "\r\n" depending on the platform.
            return string.Format("{0}{1}{2}", firstLine, Environment.NewLine, secondLine);
        }

        #endregion
    }
}
