/*
 * Runs the main-menu button that asks for a rewarded video. A click dispatches the injected video
 * signal with the menu trigger and main-screen placement, but only when the incentive manager
 * reports videos available and the main-screen cap not reached. The same two values decide whether
 * the button and its notification icon are shown, and they are read again whenever the manager or
 * the gameplay event bus reports a change. The button art comes from a URL in the wooden-chest
 * language data, taken first from the cached language manager and later from each server language
 * response. When no video can play, a no-video popup is held back until the player is on the main
 * menu with the side menu closed.
 */
using PirateKings.Framework.Signals.IncentiveReward;
using PirateKings.Framework.Services;
using PirateKings.GUI;
using strange.extensions.mediation.impl;
using PirateKings.Utils;
using PirateKings.Managers.Helpers;
using PirateKings.Managers.Analytics;
using PirateKings.Framework.DataTypes;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects;
using PirateKings.Managers.Caching;
using PirateKings.Managers;
using MideRel;
using MideRel.Extensions;
using PirateKings.GUI.MainMenu;
using PirateKings.Managers.IncentiveManager;

public enum MenuFreeVideoButtonState
{
    Hidden,
    OutOfRange,
    Active
}

public class MenuFreeChestVideoButtonMediator : Mediator
{
    /// <summary>
    /// Set when a click finds no video while already on the main menu. The next side-menu close
    /// shows the no-video popup and clears the flag, so each such click gives at most one popup.
    /// </summary>
    private bool _isSubscribedToMenuClose;

    [Inject]
    public MenuFreeChestVideoButtonView View { get; set; }

    [Inject]
    public PlayIncentiveVideoSignal PlayVideoSignal { get; set; }

    [Inject]
    public IPopupManager PopupManager { get; set; }

    [Inject]
    public IIncentiveManager IncentiveManager { get; set; }

    [Inject]
    public IMainMenuInteractionInterface MainMenuController { get; set; }

    /// <summary>
    /// On the web build, or when the login response turns the feature off, the button is only
    /// hidden and nothing is subscribed, so none of this class's handlers run.
    /// </summary>
    public override void OnRegister()
    {
        if (RuntimePlatformHelper.IsWeb)
        {
            View.SetButtonActiveState(false);
            return;
        }

        bool isWebRequestEnabled = LoginResponseContainer.LoginResponse.Variables.is_wooden_chest_enabled_v277;
        if (isWebRequestEnabled)
        {
            Initialize();
        }
        else
        {
            View.SetButtonActiveState(false);
        }
    }

	/// <summary>
	/// Subscriptions come first, and then the image and visibility are set from current values, so
	/// any later change reaches the handlers. Every subscribe helper called here removes its
	/// handler before adding it, so a repeated call does not double it.
	/// </summary>
	private void Initialize()
	{
        SubscribeToButtonClickEvent();
        SubscribeToMenu();
        SubscribeToServerLanguageSet();
        SubscribeToIncentiveEvents();
        SetButtonFromLanguageGet();
        OnUpdateRemaningVideosToday();
    }

    /// <summary>
    /// Only the Closed state matters here; every other side-menu state leaves the pending popup
    /// flag as it is.
    /// </summary>
    private void OnSideMenuStateChanged(MainMenuState state)
    {
        switch (state)
        {
            case MainMenuState.Closed:
                if (_isSubscribedToMenuClose)
                {
                    PopupManager.ShowPopup(PopupNamesType.NoFreeChestVideo);
                    _isSubscribedToMenuClose = false;
                }
                break;
        }
    }

    /// <summary>
    /// Shows the button only when both checks pass: videos available with the cap reached hides it,
    /// and so does no video while under the cap. The notification icon follows the same rule
    /// through SetNotification.
    /// </summary>
    private void OnUpdateRemaningVideosToday()
    {
        SetNotification();
        bool isVideosAvailable = IncentiveManager.IsVideosAvailable;
        bool reachedMainscreenRVMaxCap = IncentiveManager.ReachedMainscreenRVMaxCap;

        if (!isVideosAvailable || reachedMainscreenRVMaxCap)
        {
            View.SetButtonActiveState(false);
            return;
        }

        View.SetButtonActiveState(true);
    }

    /// <summary>
    /// A null or invalid response, or one without chest data, switches to the view's default image
    /// instead of keeping any image loaded before.
    /// </summary>
    private void OnServerLanguageSet(SetLanguageResponse response)
    {
        if (response == null || !response.IsValid || response.WoodenChest == null)
        {
            Debugger.Log("Free Chest Menu Button set-language response failed", Debugger.LogLevelType.Warn, LogEntryCategory.VideoAds);
            View.SetDefaultButtonImage();
            return;
        }

        OnServeLangugeEvents(response.WoodenChest);
    }

    /// <summary>
    /// Unlike the server response path, missing cached data only logs a warning and leaves the
    /// current image unchanged.
    /// </summary>
    private void SetButtonFromLanguageGet()
    {
        var chestClientData = JellyServiceLocator.LanguageManager.WoodenChestData;

        if (chestClientData == null)
        {
            Debugger.Log("Free Chest Menu Button get-language response failed", Debugger.LogLevelType.Warn, LogEntryCategory.VideoAds);
            return;
        }

        OnServeLangugeEvents(chestClientData);
    }

    private void OnServeLangugeEvents(ChestClientData chestClientData)
    {
        SetDynamicImage(chestClientData.MenuBackgroundImage);
    }

    /// <summary>
    /// Reads both conditions again at click time rather than relying on the button being visible.
    /// If either fails, the two values are written to the trace log and the popup is deferred.
    /// </summary>
    private void OnPlayButtonClick()
    {
        var isVideosAvailable = IncentiveManager.IsVideosAvailable;
        var isUnderMaxCap = !IncentiveManager.ReachedMainscreenRVMaxCap;

        if (isVideosAvailable && isUnderMaxCap)
        {
            PlayVideoSignal.Trigger = IncentiveTrigger.Menu;
            PlayVideoSignal.Placement = RewardedVideoPlacementType.Main_Screen;
            PlayVideoSignal.Dispatch();
        }
        else
        {
            TraceLogNoVideoAvilable(isVideosAvailable, isUnderMaxCap);
            ShowNoVideoPopupWhenReady();
        }
    }

    private void TraceLogNoVideoAvilable(bool isVideoAvilable, bool isUnderMaxCap)
    {
        string logEntry = string.Format("Video didn't play, video available: {0}, under max cap: {1}",
            isVideoAvilable, isUnderMaxCap);
        
        JellyServiceLocator.TraceLogManager.WriteEntry(logEntry, "Main");
    }

    /// <summary>
    /// On the main menu the popup waits for the side menu to close. On any other screen it waits
    /// for a transition that ends on the main menu.
    /// </summary>
    private void ShowNoVideoPopupWhenReady()
    {
        if (TransitionManager.Instance.CurrentState ==
            TransitionManager.TransitionState.MainMenu)
        {
            _isSubscribedToMenuClose = true;
        }
        else
        {
            SubscribeToTransitionEndEvent();
        }
    }

    private void SubscribeToButtonClickEvent()
    {
        View.ButtonClicked -= OnPlayButtonClick;
        View.ButtonClicked += OnPlayButtonClick;
    }

    private void SubscribeToMenu()
    {
        MainMenuController.SideMenuStateChanged -= OnSideMenuStateChanged;
        MainMenuController.SideMenuStateChanged += OnSideMenuStateChanged;
    }

    private void SubscribeToServerLanguageSet()
    {
        JellyServiceLocator.GameplayEventBus.ServerLanguageSet -= OnServerLanguageSet;
        JellyServiceLocator.GameplayEventBus.ServerLanguageSet += OnServerLanguageSet;
    }

    private void SubscribeToTransitionEndEvent()
    {
        TransitionManager.Instance.OnTransitionEnd += ShowNoFreeVideoPopup;
    }

    private void SubscribeToIncentiveEvents()
    {
        IncentiveManager.IsVideosAvailableChanged -= OnIsVideosAvailableChanged;
        IncentiveManager.IsVideosAvailableChanged += OnIsVideosAvailableChanged;
        JellyServiceLocator.GameplayEventBus.UpdateRemaningVideosToday -= OnUpdateRemaningVideosToday;
        JellyServiceLocator.GameplayEventBus.UpdateRemaningVideosToday += OnUpdateRemaningVideosToday;
    }

    private void OnIsVideosAvailableChanged(bool isAvailable)
    {
        OnUpdateRemaningVideosToday();
    }

    /// <summary>
    /// Transitions that end anywhere but the main menu are ignored and the subscription is kept.
    /// The first one that ends there shows the popup and then removes this handler.
    /// </summary>
    private void ShowNoFreeVideoPopup(TransitionManager.TransitionState state)
    {
        if (state != TransitionManager.TransitionState.MainMenu)
        {
            return;
        }
        PopupManager.ShowPopup(PopupNamesType.NoFreeChestVideo);
        TransitionManager.Instance.OnTransitionEnd -= ShowNoFreeVideoPopup;
    }

    private void SetNotification()
    {
		bool isVideosAvailable = IncentiveManager.IsVideosAvailable && !IncentiveManager.ReachedMainscreenRVMaxCap;

		if (isVideosAvailable)
        {
            View.ShowNotificationIcon();
        }
        else
        {
            View.HideNotificationIcon();
        }
    }

    /// <summary>
    /// The sprite comes back through a callback after loading via the coroutine service and file
    /// cache, and by then the view may be destroyed, hence the IsAlive check before using it.
    /// </summary>
    private void SetDynamicImage(string imageUrl)
    {

        ICoroutineService coroutineService = JellyServiceLocator.CoroutineService;
        IFileCacheManager fileCacheManager = JellyServiceLocator.FileCacheManager;

        DynamicImage.SetDynamicImage(imageUrl
            , coroutineService
            , fileCacheManager
            , sprite =>
            {
                if (View.IsAlive())
                    View.SetButtonImage(sprite);
            }
        );
    }

    /// <summary>
    /// Also runs when OnRegister skipped Initialize. The transition handler is removed separately,
    /// guarded against a missing TransitionManager instance.
    /// </summary>
    public override void OnRemove()
    {
        UnsubscribeToButtonClickEvent();
        UnsubscribeToMenu();
        UnsubscribeToMenuClose();
        UnsubscribeToServerLanguageSet();
        UnsubscribeFromIncentiveEvents();

        if (TransitionManager.Instance != null)
        {
            TransitionManager.Instance.OnTransitionEnd -= ShowNoFreeVideoPopup;
        }
    }

    private void UnsubscribeToButtonClickEvent()
    {
        View.ButtonClicked -= OnPlayButtonClick;
    }

    private void UnsubscribeToMenuClose()
    {
        _isSubscribedToMenuClose = false;
    }

    private void UnsubscribeToMenu()
    {
        MainMenuController.SideMenuStateChanged -= OnSideMenuStateChanged;
    }

    private void UnsubscribeToServerLanguageSet()
    {
        JellyServiceLocator.GameplayEventBus.ServerLanguageSet -= OnServerLanguageSet;
    }

    private void UnsubscribeFromIncentiveEvents()
    {
        IncentiveManager.IsVideosAvailableChanged -= OnIsVideosAvailableChanged;
        JellyServiceLocator.GameplayEventBus.UpdateRemaningVideosToday -= OnUpdateRemaningVideosToday;
    }
}
