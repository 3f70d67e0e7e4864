/*
 * Shows one short-lived popup at a time for these events: an attack or steal, an incoming attack
 * or steal, a reward-video steal, and a friend request. Any request that arrives while a popup is
 * visible is queued. Show picks a prefab through CreateActionPopup and fills in its text.
 * ShowInternal then builds an RSG promise chain: optional delay, show, wait for the timeout or a
 * Hide call, hide, then OnHideComplete. OnHideComplete destroys the popup, clears the visible
 * flags, and either shows the next queued request or reopens the finished-last-island popup. The
 * promise timer only advances in Update, so the object must be active for any of this to progress,
 * which is why Show and the island paths activate it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MideRel;
using MideRel.Extensions;
using PirateKings;
using PirateKings.Assets.Scripts;
using PirateKings.Assets.Scripts.Framework.Constants;
using PirateKings.Assets.Scripts.GUI.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.GUI.Popups;
using PirateKings.GUI.Popups.ElementsActionPopup;
using PirateKings.Managers.Helpers;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class ActionPopupManager : View, IActionPopupManager
{
    private const string COLOR_CYAN = "#00FFFF";
    private const string COLOR_YELLOW = "yellow";
    private const string COLOR_RED = "red";

    /// <summary>
    /// Localized word, lowercased and wrapped in a yellow color tag; used as the verb for a damaged
    /// item in incoming-attack text.
    /// </summary>
    private static string Damaged
    {
        get { return ColorizeText(PirateKingStrings.SimpleWords.Damaged.ToLowerInvariant(), COLOR_YELLOW); }
    }

    private static string Destroyed
    {
        get { return ColorizeText(PirateKingStrings.SimpleWords.Destroyed.ToLowerInvariant(), COLOR_RED); }
    }

    public bool Visible
    {
        get { return _isPopupVisible; }
    }

    public float SlideTime = 0.75f;

    /// <summary>
    /// Share event chosen by the latest Attack or Steal request. ShowBlockingMessage reads it, so
    /// it must be set before that call.
    /// </summary>
    private ShareGameEvent _currentShareType;
    /// <summary>
    /// True while the finished-last-island popup is up. That popup gives way to any new request and
    /// is not closed by the back button.
    /// </summary>
    private bool _isFinishedIslandVisible;

    /// <summary>
    /// Requests that arrived while a popup was visible. They are shown one by one, in arrival
    /// order, as each hide completes.
    /// </summary>
    private readonly Queue<BaseActionPopupData> _queuedMessages = new Queue<BaseActionPopupData>();
    private readonly RSG.PromiseTimer _promiseTimer = new RSG.PromiseTimer();
    
    /// <summary>
    /// Set by ShowInternal and cleared only in OnHideComplete. While it is true, Show queues
    /// requests instead of displaying them.
    /// </summary>
    private bool _isPopupVisible;
    /// <summary>
    /// Polled by the WaitUntil promises. Hide sets it, and ShowInternal resets it for each new
    /// popup.
    /// </summary>
    private bool _forceHide;

    #region Unity API

    [SerializeField]
    private IconActionPopup _iconActionPopupPrefab;

    [SerializeField]
    private ButtonActionPopup _buttonActionPopupPrefab;

    [SerializeField]
    private AttackDoneActionPopup _attackDoneActionPopup;

    [SerializeField]
    private FinishedIslandActionPopup _finishedIlIslandActionPopupPrefab;
    
    [SerializeField]
    private RvStealPopup _rvStealPopupPrefab; 
    
    [SerializeField] 
    private FriendRequestSentPopup _friendRequestSentPrefab;

    protected override void Awake()
    {
        base.Awake();

        // Removing before adding keeps the handler from being registered twice.
        JellyServiceLocator.AndroidInput.OnCloseMenu -= GotCloseEvent;
        JellyServiceLocator.AndroidInput.OnCloseMenu += GotCloseEvent;
    }

    /// <summary>
    /// Back-button handler; returning true consumes the event. It hides ordinary popups but returns
    /// false and leaves the finished-island popup in place.
    /// </summary>
    private bool GotCloseEvent()
    {
        if (_isPopupVisible && !_isFinishedIslandVisible)
        {
            Hide();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Final step of every popup's promise chain. The flags are cleared before Show is called
    /// again, so the dequeued request is displayed rather than queued a second time.
    /// </summary>
    private void OnHideComplete(AbstractActionPopup actionPopup, Action callback)
    {
        _isPopupVisible = false;
        _isFinishedIslandVisible = false;

        callback.SafeInvoke();
        JellyServiceLocator.InputManager.ClearModal();

        if (actionPopup.gameObject != null)
        {
            Destroy(actionPopup.gameObject);
        }

        // The finished-island popup is reconsidered only when nothing is queued, so queued events
        // always come first.
        if (_queuedMessages.Count > 0)
        {
            BaseActionPopupData nextPopup = _queuedMessages.Dequeue();
            Show(nextPopup);
        }
        else
        {
            ReopenFinishedLastIsland();
        }
    }

    #endregion

    /// <summary>
    /// Puts the text between an opening color tag naming colorName and a closing color tag, for
    /// rich-text display.
    /// </summary>
    private static string ColorizeText(string textToColor, string colorName)
    {
        string coloredText = string.Concat("<color=", colorName, ">", textToColor, "</color>");
        return coloredText;
    }

    /// <summary>
    /// The N0 format adds group separators and no decimals, and a dollar sign goes in front. For
    /// example, 1234567 becomes $1,234,567 under a comma-grouping culture, then it is colored
    /// yellow unless another color is passed.
    /// </summary>
    private static string ColorizeMoneyText(long moneyAmount, string moneyColor = COLOR_YELLOW)
    {
        string amountText = "$" + string.Format("{0:N0}", moneyAmount);
        string coloredText = ColorizeText(amountText, moneyColor);
        return coloredText;
    }

    /// <summary>
    /// A queued request gets an already resolved promise, so callers cannot wait on a queued popup
    /// through it. Only an immediate display returns a promise that settles after that popup has
    /// hidden.
    /// </summary>
    public RSG.IPromise Show(BaseActionPopupData actionPopupData) 
    {
        Action callback = actionPopupData.CallbackAction;
        float delayTime = actionPopupData.DelayTime;
        float autoHideTimeout = actionPopupData.AutoHideTimeout;

        // An inactive object gets no Update calls, which would stall the promise timer and with it
        // every popup.
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        if (_isPopupVisible)
        {
            _queuedMessages.Enqueue(actionPopupData);

            // The finished-island popup closes only on Hide, so it is dismissed here to let the
            // queued request through.
            if (_isFinishedIslandVisible)
            {
                Hide();
            }

            return Promise.Resolved();
        }
        
        AbstractActionPopup actionPopup = null;

        switch (actionPopupData.Type)
        {
            case ActionQueueType.Attack:
                AttackActionPopupData attackData = (AttackActionPopupData) actionPopupData;
                // Blocked wins over destroyed, and destroyed wins over plain damage. This must run
                // before ShowBlockingMessage, which reads the share type.
                _currentShareType = attackData.IsBlocked ? ShareGameEvent.AttackShield :
                    attackData.IsDestroyed ? ShareGameEvent.AttackDestroy : 
                    ShareGameEvent.AttackDamage;
                    
                // Whether the target is a friend decides if brag mode is enabled when sharing is
                // off.
                actionPopup = ShowBlockingMessage(JellyServiceLocator.FriendsManager.Friends.Contains(attackData.Player));
                actionPopup.SetMainText(GetAttackResultText(attackData));
                break;

            case ActionQueueType.AttackedBy:
                AttackedByActionPopupData attackedByData = (AttackedByActionPopupData) actionPopupData;
                AttackNewsData attackNewsData = attackedByData.AttackNewsData;

                IconActionPopup attackedPopup =
                    (IconActionPopup) CreateActionPopup(ActionPopupType.Icon);

                // Results other than these three leave the icon as the prefab has it, and
                // GetAttackedByResultText returns an empty string for them.
                switch (attackNewsData.Result)
                {
                    case AttackResult.Shield:
                        attackedPopup.SetIcon(IconActionPopup.ActionPopupIconType.Shiled);
                        break;

                    case AttackResult.DestroyedItem:
                        attackedPopup.SetIcon(IconActionPopup.ActionPopupIconType.Cannon);
                        break;

                    case AttackResult.DamagedItem:
                        attackedPopup.SetIcon(IconActionPopup.ActionPopupIconType.Cannon);
                        break;
                }

                attackedPopup.SetMainText(GetAttackedByResultText(attackedByData));
                actionPopup = attackedPopup;
                break;

            case ActionQueueType.Steal:
                StealActionPopupData stealData = (StealActionPopupData) actionPopupData;
                _currentShareType = ShareGameEvent.Steal;
                actionPopup =
                    ShowBlockingMessage(JellyServiceLocator.FriendsManager.Friends.Contains(stealData.Player));
                actionPopup.SetMainText(GetStealResultText(stealData));
                break;

            case ActionQueueType.StolenBy:
                IconActionPopup stolenPopup =
                    (IconActionPopup) CreateActionPopup(ActionPopupType.Icon);
                stolenPopup.SetMainText(GetStolenByResultText(actionPopupData));
                stolenPopup.SetIcon(IconActionPopup.ActionPopupIconType.Skull);
                actionPopup = stolenPopup;
                break;
            
            // No text or icon is set here for these two types.
            case ActionQueueType.RvSteal:
                actionPopup = CreateActionPopup(ActionPopupType.RvSteal);
                break;
            
            case ActionQueueType.FriendRequest:
                actionPopup = CreateActionPopup(ActionPopupType.FriendRequestSent);
                break;
            
            // Any other queue type throws, so a new type needs a case here as well as in
            // CreateActionPopup.
            default:
                throw new ArgumentOutOfRangeException();
        }

        return ShowInternal(actionPopup, callback, autoHideTimeout, delayTime);
    }

    /// <summary>
    /// Blocked is checked first. IsReDamaged counts only when the item wasn't destroyed, so a
    /// request with both IsReDamaged and IsDestroyed takes the destroyed branch. In the
    /// plain-damage branch the item name moves into the prefix so that it follows the player's
    /// name.
    /// </summary>
    private string GetAttackResultText(AttackActionPopupData attackPopupData)
    {
        string wonText;

        if (attackPopupData.IsBlocked)
        {
            string targetPlayerText = string.Format(
                "{0} blocked your",
                ColorizeText(attackPopupData.Player.Name, COLOR_CYAN));

            const string wonPrefixText = "attack, you get ";
            wonText = string.Format("{0} {1} {2}", targetPlayerText, wonPrefixText,
                ColorizeMoneyText(attackPopupData.CashAmount));
        }
        else
        {
            string targetItemText;

            string wonPrefixText;

            if (attackPopupData.IsReDamaged && !attackPopupData.IsDestroyed)
            {
                targetItemText = string.Format("{0}'s {1} was already",
                    ColorizeText(attackPopupData.Player.Name, COLOR_CYAN),
                    attackPopupData.AttackedItem);
                wonPrefixText = "damaged, you won ";
            }
            else if (attackPopupData.IsDestroyed)
            {
                targetItemText = string.Format("You destroyed {0}'s {1}",
                    ColorizeText(attackPopupData.Player.Name, COLOR_CYAN),
                    attackPopupData.AttackedItem);
                wonPrefixText = ", and won ";
            }
            else
            {
                targetItemText = string.Format("You damaged {0}'s", ColorizeText(attackPopupData.Player.Name, COLOR_CYAN));
                wonPrefixText = string.Format("{0}, and won ", attackPopupData.AttackedItem);
            }

            wonText = string.Format("{0} {1} {2}", targetItemText, wonPrefixText,
                ColorizeMoneyText(attackPopupData.CashAmount));
        }

        return wonText;
    }

    /// <summary>
    /// Chooses revenged or attacked as the verb, then fills one of two formats. Destroyed and
    /// damaged share JustActionedYouFormat and differ only in the colored verb passed in.
    /// </summary>
    private string GetAttackedByResultText(AttackedByActionPopupData attackedByPopupData)
    {
        AttackNewsData attackData = attackedByPopupData.AttackNewsData;

        string playerName = attackedByPopupData.Player.Name;

        string attackTypeName =
            attackData.Type == AttackType.Revenge ? PirateKingStrings.SimpleWords.RevengedLowerCase :
            PirateKingStrings.SimpleWords.AttackedLowerCase;
        playerName = ColorizeText(playerName, COLOR_CYAN);

        string resultText = string.Empty;

        switch (attackData.Result)
        {
            case AttackResult.Shield:
                resultText = string.Format(PirateKingStrings.ActionPopup.AttackButShieldFormat, playerName, attackTypeName);
                break;

            case AttackResult.DestroyedItem:
                resultText =
                    string.Format(PirateKingStrings.ActionPopup.JustActionedYouFormat, playerName, 
                    attackTypeName, Destroyed, IslandItemNameConverter.GetItemName(attackData.AttackedItem));
                break;

            case AttackResult.DamagedItem:
                resultText =
                    string.Format(PirateKingStrings.ActionPopup.JustActionedYouFormat, playerName, 
                    attackTypeName, Damaged, IslandItemNameConverter.GetItemName(attackData.AttackedItem));
                break;
        }

        return resultText;
    }

    /// <summary>
    /// Interrupted changes both the format and the argument order: the player's name comes first
    /// when the steal was interrupted, and the cash comes first otherwise.
    /// </summary>
    private string GetStealResultText(StealActionPopupData stealPopupData)
    {
        string cashAmountText = ColorizeMoneyText(stealPopupData.CashAmount);
        string playerNameText = ColorizeText(stealPopupData.Player.Name, COLOR_CYAN);

        string resultText = stealPopupData.Interrupted
            ? string.Format(PirateKingStrings.ActionPopup.SomeoneFoundFormat, playerNameText, cashAmountText)
            : string.Format(PirateKingStrings.ActionPopup.YouStoleFromFormat, cashAmountText, playerNameText);

        return resultText;
    }

    private string GetStolenByResultText(BaseActionPopupData actionPopupData)
    {
        string cashAmountText = ColorizeMoneyText(actionPopupData.CashAmount);
        string playerNameText = ColorizeText(actionPopupData.Player.Name, COLOR_CYAN);
        return string.Format(PirateKingStrings.ActionPopup.JustStoleFromYouFormat, playerNameText, cashAmountText);
    }

    /// <summary>
    /// Resetting _forceHide here stops a Hide meant for the previous popup from closing this one at
    /// once. FinishedIsland popups wait only for Hide; all other types also close on their timeout.
    /// </summary>
    private IPromise ShowInternal(AbstractActionPopup actionPopup, Action callback, float autoHideTime = 4f, float delayBefore = 0f)
    {
        _isPopupVisible = true;
        _forceHide = false;

        switch (actionPopup.PopupType)
        {
            case ActionPopupType.FinishedIsland:
                return CreateForceHidablePopup(actionPopup, callback, delayBefore);

            default:
                return CreateAutoHidablePopup(actionPopup, callback, autoHideTime, delayBefore);
        }
    }

    private IPromise CreateAutoHidablePopup(AbstractActionPopup actionPopup, Action callback, float autoHideTime = 4f,
        float delayBefore = 0f)
    {
        var currPopup = actionPopup;

        // Both waits start when this method runs, not when the popup appears, so the delay comes
        // out of the display time. For example, a delay of 1 and a timeout of 4 leaves the popup
        // up for about 3 seconds.
        var waitForTimeoutPromise = WaitFor(autoHideTime);
        var waitForForcedHide = _promiseTimer.WaitUntil(t => _forceHide);

        // Order: show, wait for the first of the timeout or Hide, play the popup's own Hide, then
        // clean up and move to the next queued request.
        return WaitFor(delayBefore)
            .Then(() =>
            {
                currPopup.gameObject.SetActive(true);
                currPopup.Show();
            })
            .Then(() => Promise.Race(waitForTimeoutPromise, waitForForcedHide))
            .Then(() => currPopup.Hide())
            .Then(() => OnHideComplete(actionPopup, callback));
    }

    /// <summary>
    /// Used for the finished-island popup. There is no timeout, so it stays until Hide is called
    /// and then goes straight to OnHideComplete.
    /// </summary>
    private IPromise CreateForceHidablePopup(AbstractActionPopup actionPopup, Action callback, float delayBefore = 0f)
    {
        var currPopup = actionPopup;

        return WaitFor(delayBefore)
            .Then(() =>
            {
                currPopup.gameObject.SetActive(true);
                currPopup.Show();
            })
            .Then(() => _promiseTimer.WaitUntil(t => _forceHide))
            .Then(() => OnHideComplete(actionPopup, callback));
    }

    /// <summary>
    /// Button popup for the player's own attack or steal; its buttons call Hide. Share mode needs
    /// the server flag and a non-web platform. Otherwise brag mode is shown, enabled by withBrag.
    /// </summary>
    private ButtonActionPopup ShowBlockingMessage(bool withBrag = false)
    {
        
        bool isShareGameEnabled = LoginResponseContainer.LoginResponse.Variables.share_game_enabled;
        bool isShareGameEnabledAndNotWeb =
            isShareGameEnabled && !RuntimePlatformHelper.IsWeb ;

        ButtonActionPopup actionPopup = (ButtonActionPopup) CreateActionPopup(ActionPopupType.Button);
        actionPopup.SetButtons(Hide);

        if (isShareGameEnabledAndNotWeb)
        {
            actionPopup.SwitchToShareMode(_currentShareType);
        }
        else
        {
            actionPopup.SwitchToBragMode(withBrag);
        }

        return actionPopup;
    }

    /// <summary>
    /// Runs as a coroutine so that, when the manager was inactive, it can wait for the end of a
    /// frame after activating before the popup starts. The promise from ShowInternal is not kept;
    /// this popup ends only through Hide.
    /// </summary>
    public IEnumerator ShowFinishedLastIsland(Action callback = null)
    {
        _isFinishedIslandVisible = true;

        string newColored = ColorizeText(PirateKingStrings.SimpleWords.NewUpperCase, COLOR_YELLOW);
        string text = string.Format(PirateKingStrings.ActionPopup.NewIslandsComingSoonFormat, newColored);

        FinishedIslandActionPopup finishedIslandPopup =
            (FinishedIslandActionPopup) CreateActionPopup(ActionPopupType.FinishedIsland);
        finishedIslandPopup.SetMainText(text);
        finishedIslandPopup.SetSecondaryText(PirateKingStrings.ActionPopup.CanKeepPlayingIsland);

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
        }

        ShowInternal(finishedIslandPopup, callback);

        JellySingletonHolder<GUIManager, GUIManager>.Instance.ShowNavigationButtons(true);
    }

    /// <summary>
    /// Only raises the flag. The waiting promise notices it on a later Update, so hiding is not
    /// immediate.
    /// </summary>
    public void Hide()
    {
        _forceHide = true;
    }

    #region Private methods

    /// <summary>
    /// Reopens the finished-island popup only when none is showing, the view has settled on the
    /// player's island with no transition or drag under way, and the last island is finished.
    /// </summary>
    private void ReopenFinishedLastIsland()
    {
        float dragProgress = JellyServiceLocator.MainMenuInterface.CurrentDraggableSlideProgress;

        if (_isFinishedIslandVisible
            || JellySingletonHolder<TransitionManager, TransitionManager>.Instance.CurrentState != TransitionManager.TransitionState.MyIslandView
            || JellySingletonHolder<TransitionManager, TransitionManager>.Instance.IsTransitioning
            || dragProgress > 0f
            || !JellySingletonHolder<IslandManager, IslandManager>.Instance.DidFinishMaxIsland)
        {
            return;
        }

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        StartCoroutine(ShowFinishedLastIsland());
    }

    /// <summary>
    /// Creates the prefab for the given type and leaves it inactive until the promise chain shows
    /// it after its delay.
    /// </summary>
    private AbstractActionPopup CreateActionPopup(ActionPopupType popupType)
    {
        AbstractActionPopup actionPopup;

        switch (popupType)
        {
            case ActionPopupType.Button:
                actionPopup = InstantiateActionPopupPrefab(_buttonActionPopupPrefab);
                break;
            
            case ActionPopupType.AttackDone:
                actionPopup = InstantiateActionPopupPrefab(_attackDoneActionPopup);
                break;

            case ActionPopupType.FinishedIsland:
                actionPopup = InstantiateActionPopupPrefab(_finishedIlIslandActionPopupPrefab);
                break;

            case ActionPopupType.Icon:
                actionPopup = InstantiateActionPopupPrefab(_iconActionPopupPrefab);
                break;
            
            case ActionPopupType.RvSteal:
                actionPopup = Instantiate(_rvStealPopupPrefab);
                break;
            
            case ActionPopupType.FriendRequestSent:
                actionPopup = Instantiate(_friendRequestSentPrefab);
                break;
                
            default:
                throw new ArgumentOutOfRangeException("popupType", popupType, null);
        }

        // Passing false keeps the prefab's local position and scale under this parent instead of
        // preserving its world placement.
        actionPopup.transform.SetParent(this.transform, false);
        actionPopup.gameObject.SetActive(false);

        return actionPopup;
    }

    private AbstractActionPopup InstantiateActionPopupPrefab(AbstractActionPopup buttonAbstractActionPopupPrefab)
    {
        return Instantiate(buttonAbstractActionPopupPrefab);
    }

    /// <summary>
    /// An exact zero skips the timer and resolves at once, so a popup with no delay doesn't wait
    /// for an Update.
    /// </summary>
    private IPromise WaitFor(float timeToWait)
    {
        if (timeToWait.Equals(0f))
        {
            return RSG.Promise.Resolved();
        }

        return _promiseTimer.WaitFor(timeToWait);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Unsubscribes so the back-button service no longer calls into a destroyed object.
        JellyServiceLocator.AndroidInput.OnCloseMenu -= GotCloseEvent;
    }

    /// <summary>
    /// Drives every WaitFor and WaitUntil promise, and _forceHide is checked here each frame.
    /// </summary>
    protected void Update()
    {
        _promiseTimer.Update(Time.deltaTime);
    }

    #endregion
}
