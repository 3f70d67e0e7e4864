/*
 * Drives the top bar and its leaderboard panel by turning signal dispatches and view events into
 * show and hide coroutines on TopBarView. Around each animation it locks input, hides or restores
 * GUI menus and plays sounds. OnRegister wires the listeners and OnRemove detaches them. Closing
 * goes through the same two signals with false, so HideLeaderBoard and HideTopBar run as
 * coroutines while analytics, tutorial and island managers are told. The handlers share the
 * selected list type, two input locks and the seen-all-lists flag, and the friends list state
 * depends on Facebook login and friends permission.
 */
using System.Collections;
using MideRel;
using MideRel.Facebook.DataTypes.SdkCallResults;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Input;
using UnityEngine;
using strange.extensions.mediation.impl;

public class TopBarMediator : Mediator
{
    [Inject]
    public TopBarManager TopBarManager { get; set; }

    [Inject]
    public AndroidInputManager AndroidInputManager { get; set; }

    [Inject]
    public LeaderboardDataManager LeaderboardDataManager { get; set; }

    [Inject]
    public TopBarView TopBarView { get; set; }

    [Inject]
    public ShowHideTopBarSignal ShowHideTopBarSignal { get; set; }

    [Inject]
    public ShowHideLeaderBoardSignal ShowHideLeaderBoardSignal { get; set; }

    /// <summary>
    /// The list that ShowLeaderBoard shows. None means no list is selected, which is set after an
    /// island is opened from the list. ResetLeaderBoardSelection sets it to Friends when logged in
    /// and to Global otherwise each time the top bar hides.
    /// </summary>
    LeaderBoard.LeaderBoardType _selectedLeaderBoardType = LeaderBoard.LeaderBoardType.Friends;

    /// <summary>
    /// Taken in ShowTopBar to limit input to uGUI while the bar is open, and released only at the
    /// end of HideTopBar.
    /// </summary>
    InputLockObject _uGuiInputlockObject;
    /// <summary>
    /// HideTopBar and SwitchLeaderBoard both store their all-input lock here and release it when
    /// their animation ends.
    /// </summary>
    InputLockObject _allInputLockObject;
    /// <summary>
    /// Sent with the close analytics. It is reset to false when the leaderboard opens and set true
    /// once the user switches lists, or whenever a leaderboard is shown while not logged in to
    /// Facebook.
    /// </summary>
    bool _seenAllLists;

    bool ShoudShowConnectToFb
    {
        get { return !JellyServiceLocator.PirateKingsFacebook.IsLoggedIn; }
    }

    bool ShouldShowNoFriendsPermission
    {
        get { return JellyServiceLocator.PirateKingsFacebook.IsLoggedIn && !JellyServiceLocator.PirateKingsFacebook.IsFriendsPermissionGranted; }
    }

    /// <summary>
    /// True only when logged in with friends permission granted but FriendsScores is null or empty.
    /// Example: logged in without permission gives connect false, no-permission true and no-friends
    /// false, so at most one of the three flags holds at a time.
    /// </summary>
    bool ShoudShowNoFriends
    {
        get
        {
            return !ShouldShowNoFriendsPermission &&
                   JellyServiceLocator.PirateKingsFacebook.IsLoggedIn &&
                   (JellyServiceLocator.PirateKingsFacebook.FriendsScores == null || JellyServiceLocator.PirateKingsFacebook.FriendsScores.Length == 0);
        }
    }

    public override void OnRegister()
    {
        ShowHideTopBarSignal.AddListener(OnShowHideTopBar);
        ShowHideLeaderBoardSignal.AddListener(OnShowHideLeaderBoard);
        TopBarView.LeaderBoardSwitchViewButtonClicked += TopBarViewLeaderBoardSwitchViewButtonClicked;
        TopBarView.LeaderBoardCloseButtonClicked += TopBarView_LeaderBoardCloseButtonClicked;
        TopBarView.LeaderBoardItemClicked += ShowPlayerIsland;
        TopBarView.GrantFriendsPermissionButtonClick += OnGrantFriendsPermissionsButtonClick;
        // The back button is also subscribed in ShowTopBar. SubscribeToBackbutton removes the
        // handler before adding it, so calling it twice leaves one subscription.
        SubscribeToBackbutton();
        SubscribeToOtherPlayerIslandManager();
    }

    void SubscribeToOtherPlayerIslandManager()
    {
        JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance.LoadingIslandStarted += OnOtherPlayerIslandLoading;
        JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance.LoadingIslandFinished += OnOtherPlayerIslandLoaded;
    }

    void SubscribeToBackbutton()
    {
        AndroidInputManager.OnCloseMenu -= OnAndroidBackButton;
        AndroidInputManager.OnCloseMenu += OnAndroidBackButton;
    }

    /// <summary>
    /// When the top bar is open, this runs the same path as the close button and returns true.
    /// Otherwise it does nothing and returns false.
    /// </summary>
    bool OnAndroidBackButton()
    {
        if (TopBarManager.IsOpen)
        {
            TopBarView_LeaderBoardCloseButtonClicked();
            return true;
        }

        return false;
    }

    void UnsubscribeToBackbutton()
    {
        AndroidInputManager.OnCloseMenu -= OnAndroidBackButton;
    }

    void UnsubscribeToOtherPlayerIslandManager()
    {
        // Unsubscribes only while the singleton instance exists.
        if (JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance != null)
        {
            JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance.LoadingIslandStarted -= OnOtherPlayerIslandLoading;
            JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance.LoadingIslandFinished -= OnOtherPlayerIslandLoaded;
        }
    }

    void OnOtherPlayerIslandLoaded()
    {
        TopBarView.HideLoadingIcon();
    }

    void OnOtherPlayerIslandLoading()
    {
        TopBarView.ShowLoadingIcon();
    }

    void TopBarView_LeaderBoardCloseButtonClicked()
    {
        // Marks the bar closed, then dispatches false on both signals. OnShowHideLeaderBoard and
        // OnShowHideTopBar receive these and start HideLeaderBoard and HideTopBar as coroutines.
        TopBarManager.IsOpen = false;
        ShowHideLeaderBoardSignal.Dispatch(false);
        ShowHideTopBarSignal.Dispatch(false);

        LeaderboardPosition leaderboardPosition = null;
        // leaderboardPosition is set only if the callback has run by the null check below. If it
        // has not, the close is not logged.
        LeaderboardDataManager.GetLeaderboardData(data => leaderboardPosition = data.LeaderboardPosition, false);
        if (leaderboardPosition != null)
        {
            int globalPosition = leaderboardPosition.GlobalPosition;
            int friendsPosition = leaderboardPosition.FriendsPosition;
            AnalyticsManager.LogLeaderboardClose(globalPosition, friendsPosition, _seenAllLists);
        }

        if (TutorialManager.Instance != null)
        {
            TutorialManager.Instance.OnCloseLeaderboard();
        }

        JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance.ReturnToWheel();
    }

    void ShowPlayerIsland(SimplePlayer player, int index)
    {
        // Clicks on a list entry are ignored while a scene transition is running.
        if (JellySingletonHolder<TransitionManager, TransitionManager>.Instance.IsTransitioning)
        {
            return;
        }

        TopBarView.SetAllTogglesOff();
        // Setting None makes any later switch-button click differ from the selection, so any list
        // can be shown again after visiting an island.
        _selectedLeaderBoardType = LeaderBoard.LeaderBoardType.None;
        if (TutorialManager.Instance != null)
        {
            TutorialManager.Instance.OnCloseLeaderboard();
        }

        JellyServiceLocator.GameplayContext.GetInstance<TopBarManager>().CloseLeaderBoards();
        AnalyticsManager.LogLeaderboardViewIsland(player, index);
        JellySingletonHolder<OtherPlayerIslandManager, OtherPlayerIslandManager>.Instance.ShowIslandT(player, index);
        AchievementManager.OnVisitIsland();
    }

    void TopBarViewLeaderBoardSwitchViewButtonClicked(LeaderBoard.LeaderBoardType leaderBoardType)
    {
        // Clicking the list already shown does nothing, so the sounds, input lock and animation
        // run only on a real change.
        if (leaderBoardType == _selectedLeaderBoardType)
        {
            return;
        }

        _seenAllLists = true;
        _selectedLeaderBoardType = leaderBoardType;
        StartCoroutine(SwitchLeaderBoard());
    }

    public override void OnRemove()
    {
        // RemoveAllListeners clears every listener on both signals. The back button,
        // island-loading, list-switch and permission-button handlers are then detached.
        ShowHideTopBarSignal.RemoveAllListeners();
        ShowHideLeaderBoardSignal.RemoveAllListeners();
        UnsubscribeToBackbutton();
        UnsubscribeToOtherPlayerIslandManager();
        TopBarView.LeaderBoardSwitchViewButtonClicked -= TopBarViewLeaderBoardSwitchViewButtonClicked;
        TopBarView.GrantFriendsPermissionButtonClick -= OnGrantFriendsPermissionsButtonClick;
    }

    void OnShowHideTopBar(bool isOpen)
    {
        IEnumerator coroutine = isOpen ? ShowTopBar() : HideTopBar();
        StartCoroutine(coroutine);
    }

    void OnShowHideLeaderBoard(bool isOpen)
    {
        if (isOpen)
        {
            // Opening resets _seenAllLists, so the close analytics describe only this opening of
            // the leaderboard.
            _seenAllLists = false;
            AnalyticsManager.LogLeaderboardOpen();
        }

        IEnumerator coroutine = isOpen ? ShowLeaderBoard() : HideLeaderBoard();
        StartCoroutine(coroutine);
    }

    IEnumerator ShowTopBar()
    {
        // Subscribes again because HideTopBar unsubscribes the back button at the end of every
        // hide.
        SubscribeToBackbutton();
        _uGuiInputlockObject = JellyServiceLocator.InputManager.LockInput(new InputLockRequest(InputMode.UGuiOnly, "TopBar", "Opened TopBar"));
        JellySingletonHolder<GUIManager, GUIManager>.Instance.HideSideMenu();
        JellySingletonHolder<GUIManager, GUIManager>.Instance.HideTopRightMenu();
        JellySingletonHolder<GUIManager, GUIManager>.Instance.HideNavigationButtons();

        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.TopMenuShow);
        yield return StartCoroutine(TopBarView.ShowTopBar());
    }

    IEnumerator HideTopBar()
    {
        // Blocks all input until the hide animation ends and the menus are restored.
        _allInputLockObject = JellyServiceLocator.InputManager.LockInput(new InputLockRequest(InputMode.None, "LeaderBoard", "Hiding LeaderBoard"));
        // Resets the list choice now, so the next ShowLeaderBoard opens Friends when logged in and
        // Global otherwise.
        ResetLeaderBoardSelection();

        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.TopMenuHide);
        yield return StartCoroutine(TopBarView.HideTopBar());

        JellySingletonHolder<GUIManager, GUIManager>.Instance.ShowSideMenu();
        JellySingletonHolder<GUIManager, GUIManager>.Instance.ShowTopRightMenu();
        JellySingletonHolder<GUIManager, GUIManager>.Instance.ShowPromotionalIcon(null);
        JellySingletonHolder<GUIManager, GUIManager>.Instance.ShowNavigationButtons(false);
        // Both locks are released here: the all-input lock from this hide and the uGUI lock taken
        // in ShowTopBar.
        JellyServiceLocator.InputManager.UnlockInput(_allInputLockObject);
        JellyServiceLocator.InputManager.UnlockInput(_uGuiInputlockObject);
        UnsubscribeToBackbutton();
    }

    void ResetLeaderBoardSelection()
    {
        _selectedLeaderBoardType = JellyServiceLocator.PirateKingsFacebook.IsLoggedIn ? LeaderBoard.LeaderBoardType.Friends : LeaderBoard.LeaderBoardType.Global;
    }

    IEnumerator SwitchLeaderBoard()
    {
        _allInputLockObject = JellyServiceLocator.InputManager.LockInput(new InputLockRequest(InputMode.None, "LeaderBoard", "Showing LeaderBoard"));
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.UIClick);
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.TopMenuChange);

        // Unity runs a yielded IEnumerator as a nested coroutine. The old list therefore hides
        // fully before the new one shows, and input unlocks only after both finish.
        yield return TopBarView.HideLeaderBoard();
        yield return ShowLeaderBoard();
        JellyServiceLocator.InputManager.UnlockInput(_allInputLockObject);
    }

    IEnumerator ShowLeaderBoard()
    {
        // Users who are not logged in are reported as having seen all lists when the leaderboard
        // closes.
        if (!JellyServiceLocator.PirateKingsFacebook.IsLoggedIn)
        {
            _seenAllLists = true;
        }

        switch (_selectedLeaderBoardType)
        {
            case LeaderBoard.LeaderBoardType.Global:
                yield return StartCoroutine(TopBarView.ShowGlobalLeaderboard());
                break;
            case LeaderBoard.LeaderBoardType.Friends:
                // The three flags choose the friends-list state the view shows: the connect
                // prompt, the permission request or the empty list.
                yield return StartCoroutine(TopBarView.ShowFriendsLeaderboard(ShoudShowConnectToFb, ShouldShowNoFriendsPermission, ShoudShowNoFriends));
                break;
		    // None, set after opening an island, shows no list.
		    case LeaderBoard.LeaderBoardType.None:
			    break;
        }

        if (ShouldShowNoFriendsPermission)
        {
            AnalyticsManager.LogPopupOpened(MessagePopup.PopupType.FB_FriendPermissions, PopupTrigger.Leaderboard);
        }
    }

    IEnumerator HideLeaderBoard()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.TopMenuHide);
        yield return TopBarView.HideLeaderBoard();

        // Closing the friends list while the permission is still missing counts as dismissing the
        // permission popup, and it is logged as denied.
        bool isProvideFriendsPermissionPopupClocing = _selectedLeaderBoardType == LeaderBoard.LeaderBoardType.Friends && ShouldShowNoFriendsPermission;
        if (isProvideFriendsPermissionPopupClocing)
        {
            AnalyticsManager.LogPopupClosed(MessagePopup.PopupType.FB_FriendPermissions, AnalyticsManager.ExtraData.PermissionsDenied, PopupTrigger.Leaderboard);
        }
    }

    public void OnGrantFriendsPermissionsButtonClick()
    {	    
        // Only a successful grant acts: it logs the grant, saves the Facebook connection flag and
        // reloads scene index 1 with Application.LoadLevel. A failed request leaves the
        // leaderboard unchanged.
        JellyServiceLocator.PirateKingsFacebook.AskForFriendsPermission((success, callResult) =>
        {
            if (success)
            {
                AnalyticsManager.LogPopupClosed(MessagePopup.PopupType.FB_FriendPermissions, AnalyticsManager.ExtraData.PermissionsGranted, PopupTrigger.Leaderboard);
                
				SaveManager.IsConnectedToFacebook = true;
                Application.LoadLevel(1);
            }
        });
    }
}
