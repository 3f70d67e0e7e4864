/*
 * Drives a top bar's wood bar and its leaderboard panel through one Animator, with the wood bar on
 * layer 0 and the content panel on layer 1. Each show or hide coroutine returns early if its part
 * is already in the target state, fires a trigger, waits one frame and then the length of the
 * layer's current clip, and only then flips its open flag. The two leaderboard views set the
 * toggles and the Facebook-related notices, then share one opening sequence. Button clicks are
 * forwarded as events for other code to handle.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;
using MideRel;
using MideRel.Extensions;
using UnityEngine.UI;
using TMPro;

public class TopBarView : View
{
    private const string WOODBAR_OPEN_STATE_NAME = "WoodBarOpen";
    private const string WOODBAR_CLOSE_STATE_NAME = "WoodBarClose";

    private const string CONTENT_OPEN_STATE_NAME = "ContentOpen";
    private const string CONTENT_CLOSE_STATE_NAME = "ContentClose";

    /// <summary>
    /// These indexes must match the Animator controller, since each state query reads the layer its
    /// trigger drives.
    /// </summary>
    private const int WOODBAR_LAYER_INDEX = 0;
    private const int CONTENT_LAYER_INDEX = 1;


    /// <summary>
    /// Flipped only after the animation wait has completed.
    /// </summary>
    private bool _isOpen = false;
    private bool _isLeaderBoardOpen = false;

    [SerializeField]
    private GameObject _trophy;
    [SerializeField]
    private GameObject _loadingIcon;
    
        [SerializeField]
    private Animator _animator;
    [SerializeField]
    private LeaderBoard _leaderBoard;    
    [SerializeField]
    private Toggle _friendsToggle;    
    [SerializeField]
    private Toggle _globalToggle;   
    [SerializeField]
    private GameObject _connectToFacebook; 
    [SerializeField]
    private GameObject _noFriends; 
    [SerializeField]
    private GameObject _noFriendsPermission;

    [SerializeField]
    private TextMeshProUGUI _spinAmount;
    [SerializeField]
    private TextMeshProUGUI _spinRewardText;

    [SerializeField]
    private TextMeshProUGUI _cashRewardText;

    [SerializeField]
    private TextMeshProUGUI _starRewardText;
    [SerializeField]
    private TextMeshProUGUI _bottleSpinLabel;


    /// <summary>
    /// Set by Init, which each leaderboard show coroutine calls on first use.
    /// </summary>
    bool _IsInitialized = false;

    public event Action<LeaderBoard.LeaderBoardType> LeaderBoardSwitchViewButtonClicked;
	public event Action<SimplePlayer, int> LeaderBoardItemClicked;
    public event Action LeaderBoardCloseButtonClicked;
    public event Action GrantFriendsPermissionButtonClick;

    private void Init()
    {
		// Adds the event's current delegate to the leaderboard, so handlers added to
		// LeaderBoardItemClicked after this line are not forwarded; if none exist yet, nothing is
		// added.
		_leaderBoard.ItemClicked += LeaderBoardItemClicked;
	    UpdateText();
        _IsInitialized = true;
    }

    public IEnumerator ShowGlobalLeaderboard()
    {
        if (!_IsInitialized)
        {
            Init();
        }

        // Init runs before this check, so the texts are filled in even when the panel is already
        // open.
        if(_isLeaderBoardOpen)
        {
            yield break;
        }

        LeaderBoard.LeaderBoardType leaderboardType = LeaderBoard.LeaderBoardType.Global;

        _leaderBoard.SetLeaderBoard(leaderboardType);
        _friendsToggle.isOn = false;
        _globalToggle.isOn = true;
        _connectToFacebook.SetActive(false);
        _noFriends.SetActive(false);
        _noFriendsPermission.SetActive(false);
        _leaderBoard.gameObject.SetActive(true);

        yield return CommonShowLeaderboard(leaderboardType);
    }

    public IEnumerator ShowFriendsLeaderboard(bool shoudShowConnectToFb, bool shouldShowNoFriendsPermission, bool shoudShowNoFriends)
    {
        if (!_IsInitialized)
        {
            Init();
        }

        if(_isLeaderBoardOpen)
        {
            yield break;
        }

        LeaderBoard.LeaderBoardType leaderboardType = LeaderBoard.LeaderBoardType.Friends;

        _leaderBoard.SetLeaderBoard(leaderboardType);       
        _connectToFacebook.SetActive(shoudShowConnectToFb);
        
        _friendsToggle.isOn = true;
        _globalToggle.isOn = false;
        _noFriends.SetActive(shoudShowNoFriends);
        _noFriendsPermission.SetActive(shouldShowNoFriendsPermission);
        // The list shows only when none of the three notices does; for example (false, false,
        // true) shows only the no-friends notice.
        _leaderBoard.gameObject.SetActive(!shoudShowConnectToFb && !shoudShowNoFriends && !shouldShowNoFriendsPermission);       

        yield return CommonShowLeaderboard(leaderboardType);
    }

    private IEnumerator CommonShowLeaderboard(LeaderBoard.LeaderBoardType leaderBoardType)
    {
        if (IslandNameView.Instance.IsOpen)
            IslandNameView.Instance.Hide(false);

        _animator.SetTrigger(CONTENT_OPEN_STATE_NAME);

        //Wait one frame to check state change
        yield return null;

        // Read one frame after the trigger, when the layer is expected to be in the triggered
        // state; this length sets how long to wait before marking the panel open.
        float clipLength = _animator.GetCurrentAnimatorStateInfo(CONTENT_LAYER_INDEX).length;

        yield return new WaitForSeconds(clipLength);

        _isLeaderBoardOpen = true;

        // The tutorial hint is skipped only for the friends board while the player is not logged
        // in to Facebook.
        if (leaderBoardType != LeaderBoard.LeaderBoardType.Friends || JellyServiceLocator.PirateKingsFacebook.IsLoggedIn)
            TutorialManager.Instance.ShowClickLeaderboardAnimation();
    }
    
    public void OnGrantFriendsPermissionsButtonClick()
    {
        GrantFriendsPermissionButtonClick.SafeInvoke();
    }

    public IEnumerator HideLeaderBoard()
    {
        if(!_isLeaderBoardOpen)
        {
            yield break;
        }

        _animator.SetTrigger(CONTENT_CLOSE_STATE_NAME);
        
        //Wait one frame to check state change 
        yield return null;
        

        float clipLength = _animator.GetCurrentAnimatorStateInfo(CONTENT_LAYER_INDEX).length;
        yield return new WaitForSeconds(clipLength);
        _isLeaderBoardOpen = false;
    }
    
    public IEnumerator HideTopBar()
    {
        if(!_isOpen)
        {
            yield break;
        }

        _animator.SetTrigger(WOODBAR_CLOSE_STATE_NAME);
        
        //Wait one frame to check state change 
        yield return null;
        

        float clipLength = _animator.GetCurrentAnimatorStateInfo(WOODBAR_LAYER_INDEX).length;
        yield return new WaitForSeconds(clipLength);
        _isOpen = false;
    }

    public IEnumerator ShowTopBar()
    {
        if(_isOpen)
        {
            yield break;
        }

        _animator.SetTrigger(WOODBAR_OPEN_STATE_NAME);
        
        //Wait one frame to check state change
        yield return null;

        float clipLength = _animator.GetCurrentAnimatorStateInfo(WOODBAR_LAYER_INDEX).length;

        yield return new WaitForSeconds(clipLength);
        _isOpen = true;
    }

    /// <summary>
    /// If both toggles are on, both events fire, friends first; if neither is on, nothing fires.
    /// </summary>
    public void OnSwitchLeaderBoardButtonClicked()
    {
        if (_friendsToggle.isOn)
        {
            LeaderBoardSwitchViewButtonClicked.SafeInvoke(LeaderBoard.LeaderBoardType.Friends);
        }

        if (_globalToggle.isOn)
        {
            LeaderBoardSwitchViewButtonClicked.SafeInvoke(LeaderBoard.LeaderBoardType.Global);
        }

    }

    public void OnCloseButtonClicked()
    {
        LeaderBoardCloseButtonClicked.SafeInvoke();
    }
    
    public void SetAllTogglesOff()
    {
        // Clears every toggle in the friends toggle's group; the global toggle is affected only if
        // it belongs to the same group.
        _friendsToggle.group.SetAllTogglesOff();
    }
    
    private void UpdateText()
    {
        _spinAmount.text = GameManager.Instance.InviteSpinBonusFormatted;

        // The spin bonus is shown unformatted, while cash and stars use "N0", which adds group
        // separators and no decimals, e.g. 25000 becomes 25,000 in an English culture.
        string spinCount = LoginResponseContainer.LoginResponse.Variables.fb_connect_spin_bonus.ToString();
        string cashCount = LoginResponseContainer.LoginResponse.Variables.fb_connect_cash_bonus.ToString("N0");
        string starCount = LoginResponseContainer.LoginResponse.Variables.fb_connect_rank_point_bonus.ToString("N0");

        _spinRewardText.text = string.Format(PirateKingStrings.FacebookConnect.GetSpinsFormat, spinCount);
        _starRewardText.text = string.Format(PirateKingStrings.FacebookConnect.GetStarsFormat, starCount);
        _cashRewardText.text = string.Format(PirateKingStrings.FacebookConnect.GetCashFormat, cashCount);
        // The bottle label shows the same raw spin count used in the spin reward text.
        _bottleSpinLabel.text = spinCount;
    }

    public void ShowLoadingIcon()
    {
        // The loading icon takes the trophy's place; HideLoadingIcon reverses both.
        _trophy.SetActive(false);
        _loadingIcon.SetActive(true);
    }

    public void HideLoadingIcon()
    {
        _loadingIcon.SetActive(false);
        _trophy.SetActive(true);
    }
}
