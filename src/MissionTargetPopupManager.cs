/*
 * Shows and hides three animated popup cards (target action, target end, mission end) through one
 * shared Animator. Callers set a card's text first, then call its Show method, which fires an
 * Animator trigger and returns a promise. The promise resolves when the Animator reaches the end
 * of that card's show state, as reported through the callbacks registered in Awake. Hiding the
 * target-end or mission-end card also raises that card's event, and the mission-end card logs open
 * and close analytics.
 */
using System;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Framework.Services;
using PirateKings.Utils;
using TMPro;
using RSG;
using UnityEngine;
using Experiments.PirateKings.Animation;
using MideRel.Extensions;

public class MissionTargetPopupManager : MonoBehaviour
{
	/// <summary>
	/// Trigger names must match the Animator's parameter names exactly, or SetTrigger has no effect
	/// and the show promise never resolves.
	/// </summary>
	private const string SHOW_ACTION_POPUP_TRIGGER = "ShowTargetAction";
	private const string HIDE_ACTION_POPUP_TRIGGER = "HideTargetAction";
	private const string SHOW_END_TARGET_POPUP_TRIGGER = "ShowTargetEnd";
	private const string HIDE_END_TARGET_POPUP_TRIGGER = "HideTargetEnd";
	private const string SHOW_END_MISSION_POPUP_TRIGGER = "ShowMissionEnd";
	private const string HIDE_END_MISSION_POPUP_TRIGGER = "HideMissionEnd";

	/// <summary>
	/// State names are matched against Animator states; Awake registers completion callbacks only
	/// for the three show states.
	/// </summary>
	private const string SHOW_ACTION_POPUP_STATE_NAME = "ActionShow";
	private const string HIDE_ACTION_POPUP_STATE_NAME = "ActionHide";
	private const string SHOW_TARGET_END_STATE_NAME = "TargetEndShow";
	private const string HIDE_TARGET_END_STATE_NAME = "TargetEndHide";
	private const string SHOW_MISSION_END_STATE_NAME = "MissionEndShow";
	private const string HIDE_MISSION_END_STATE_NAME = "MissionEndHide";

	[SerializeField, Header("Popups")]
	private Animator _popupsAnimator;

	[SerializeField, Space]
	private TextMeshProUGUI _cardActionActionText;
	[SerializeField]
	private TextMeshProUGUI _cardActionStoryText;

    [Space, SerializeField]
    private TextMeshProUGUI _cardEndTargetText;
    [SerializeField]
    private TextMeshProUGUI _cardEndTargetGoalCompleteText;

    [Space, SerializeField]
    private TextMeshProUGUI _cardEndMissionText;
    [SerializeField]
    private TextMeshProUGUI _cardEndMissionGoalCompleteText;

    /// <summary>
    /// Created in Awake and disposed in OnDestroy, so its callbacks live exactly as long as this
    /// component.
    /// </summary>
    private AnimatorEventTriggersController _popupAnimatorTriggerController;
	/// <summary>
	/// Each promise belongs to the current show of one card and is replaced by a new one only once
	/// the previous one has settled.
	/// </summary>
	private Promise _showTargetActionAnimationEnded;
    private Promise _showEndTargetAnimationEnded;
    private Promise _showEndMissionAnimationEnded;

    /// <summary>
    /// Raised synchronously from the matching Hide method, right after the hide trigger is set.
    /// </summary>
    public event System.Action EndTargetPopupButtonClicked;
    public event System.Action EndMissionPopupButtonClicked;

    protected void Awake()
	{
		// Each entry ties a show-state name to the handler that resolves that card's promise.
		AnimatorEventTriggerData[] callbackData = new AnimatorEventTriggerData[]
		{
			new AnimatorEventTriggerData(SHOW_ACTION_POPUP_STATE_NAME, onShowEnd: OnShowActionPopupEnded),
			new AnimatorEventTriggerData(SHOW_TARGET_END_STATE_NAME, onShowEnd: OnShowEndTargetPopupEnded),
			new AnimatorEventTriggerData(SHOW_MISSION_END_STATE_NAME, onShowEnd: OnShowEndMissionPopupEnded)
		};

		_popupAnimatorTriggerController = new AnimatorEventTriggersController(_popupsAnimator, callbackData);
	}

	protected void OnDestroy()
	{
		_popupAnimatorTriggerController.Dispose();
	}

	public void SetActionPopupText(string storyLine1Text, string storyLine2Text, string actionText)
	{
		_cardActionActionText.text = actionText;
		// For story lines "A" and "B" the story text becomes "A", a newline, then "B".
		_cardActionStoryText.text = ConnectWithNewLine(storyLine1Text, storyLine2Text);
	}

	public IPromise ShowActionPopup()
	{
		// A second call while the show animation is still running returns the same promise, so the
		// trigger is not fired twice.
		if (_showTargetActionAnimationEnded.IsPending())
		{
			return _showTargetActionAnimationEnded;
		}

		// The promise is assigned before the trigger is set, so the end-of-show callback resolves
		// this new promise.
		_showTargetActionAnimationEnded = new Promise();
		_popupsAnimator.SetTrigger(SHOW_ACTION_POPUP_TRIGGER);

		return _showTargetActionAnimationEnded;
	}

	public void HideActionPopup()
	{
		_popupsAnimator.SetTrigger(HIDE_ACTION_POPUP_TRIGGER);
	}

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
        _popupsAnimator.SetTrigger(SHOW_END_TARGET_POPUP_TRIGGER);

        return _showEndTargetAnimationEnded;
    }

	public void HideEndTargetPopup()
	{
        _popupsAnimator.SetTrigger(HIDE_END_TARGET_POPUP_TRIGGER);
        // Listeners run as soon as the hide trigger is set, not when the hide animation finishes.
        EndTargetPopupButtonClicked.SafeInvoke();
    }

    public void SetEndMissionPopupText(string missionGoalAction, string missionGoalCompleteLine1Text, string missiongoalCompleteLine2Text)
    {
        _cardEndMissionText.text = missionGoalAction;
        _cardEndMissionGoalCompleteText.text = ConnectWithNewLine(missionGoalCompleteLine1Text, missiongoalCompleteLine2Text);
    }

    public IPromise ShowEndMissionPopup()
    {
        if (_showEndMissionAnimationEnded.IsPending())
        {
            return _showEndMissionAnimationEnded;
        }

        _showEndMissionAnimationEnded = new Promise();
        _popupsAnimator.SetTrigger(SHOW_END_MISSION_POPUP_TRIGGER);

        // Logged only when a new show actually starts, because a call during a pending show
        // returns early above.
        AnalyticsManager.LogPopupOpened(MessagePopup.PopupType.MissionFinished, PopupTrigger.None, -1, string.Empty, string.Empty, -1L, string.Empty, 1, -1);

        return _showEndMissionAnimationEnded;
    }

	public void HideEndMissionPopup()
	{
        _popupsAnimator.SetTrigger(HIDE_END_MISSION_POPUP_TRIGGER);

        AnalyticsManager.LogPopupClosed(MessagePopup.PopupType.MissionFinished, AnalyticsManager.ExtraData.Empty, PopupTrigger.None, -1, string.Empty, string.Empty, -1L, string.Empty, -1);

        // Listeners are notified after the close event has been logged.
        EndMissionPopupButtonClicked.SafeInvoke();
    }

	private void OnShowActionPopupEnded()
	{
		// Completes the promise handed out by ShowActionPopup, letting the caller continue once
		// the card is fully shown.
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
        // Uses the platform newline, so the separator is "\r\n" on Windows and "\n" elsewhere.
        return string.Format("{0}{1}{2}", firstLine, System.Environment.NewLine, secondLine);
    }
}
