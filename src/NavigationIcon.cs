/*
 * Shows a promotional navigation icon whose picture is downloaded at runtime, and routes taps on
 * it to a popup or a store. Show activates the object, waits a frame, and then runs Setup, which
 * checks the data, fetches the texture through the file cache, sizes the sprite and its collider,
 * and starts the optional timer. Setup reports through a callback, and only on success does
 * OnFinishedSetup show the timer and fade the popup in. The outcome of the first Setup is kept in
 * two flags, so later Show calls reuse that result even when they pass different data.
 */
using System.Collections;
using Assets.Scripts.Web_Service.ServerObjects;
using MideRel;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using System.Collections.Generic;
using UnityEngine;

public class NavigationIcon : FadingPopup
{
    /// <summary>
    /// Passed to the texture fetch as its time limit; a fetch that yields no texture makes setup
    /// fail.
    /// </summary>
    private const float IMAGE_DOWNLOAD_TIMEOUT_SECONDS = 15;

    public ShopTimer Timer;
    public tk2dSpriteFromTexture Content;

    [SerializeField]
    private UIButton _uiButton;

    private NavigationIconData _data;

    /// <summary>
    /// These two flags are set once, on success or failure, and decide every later Setup call
    /// before the data is even looked at.
    /// </summary>
    private bool _doneSetup = false;
    private bool _failedSetup = false;

    IEnumerator Setup(NavigationIconData data, System.Action<bool> onSetupComplete)
    {
        if (_doneSetup)
        {
            onSetupComplete(true);
            yield break;
        }

        if (_failedSetup)
        {
            onSetupComplete(false);
            yield break;
        }

        // A null payload or an active tutorial counts as a permanent failure, so the icon will not
        // appear later when the tutorial ends.
        if (data == null || TutorialManager.Instance.InTutorial)
        {
            onSetupComplete(false);
            _failedSetup = true;
            yield break;
        }

        _data = data;

        if (_data.PromotionType == PromotionalIconType.NotSet || string.IsNullOrEmpty(_data.ContentImageURL))
        {
            Debugger.Log("NavigationIcon: Destroyed Icon", Debugger.LogLevelType.Log);
            _failedSetup = true;
            onSetupComplete(false);
            yield break;
        }

        // Only Image icons that are not promo popups skip the click sound, which matches Clicked,
        // where that case does nothing.
        _uiButton.PlayUIClickSound = _data.PromotionType != PromotionalIconType.Image || _data.Type == NavigationIconType.PromoPopup;

        Texture2D content = null;
        Debugger.Log("Started downloading promo icon", Debugger.LogLevelType.Log);
        // The lambda stores the texture in a local variable, and a null value after the fetch is
        // treated as a failed download.
        yield return StartCoroutine(JellyServiceLocator.FileCacheManager.GetTexture(_data.ContentImageURL, (t, b) => content = t, IMAGE_DOWNLOAD_TIMEOUT_SECONDS, null ));

        if (content == null)
        {
            Debugger.Log("NavigationIcon: Content download failed", Debugger.LogLevelType.Log);
            _failedSetup = true;
            onSetupComplete(false);
            yield break;
        }

        // With one pixel per meter, world units equal texture pixels, so the collider below can
        // use the texture size directly.
        Content.spriteCollectionSize.type = tk2dSpriteCollectionSize.Type.PixelsPerMeter;
        Content.spriteCollectionSize.pixelsPerMeter = 1.0f;
        Content.texture = content;
        Content.anchor = tk2dBaseSprite.Anchor.UpperCenter;
        Content.ForceBuild();
        ((BoxCollider)Content.GetComponent<Collider>()).size = new Vector3(Content.texture.width, Content.texture.height, 1);
        ((BoxCollider)Content.GetComponent<Collider>()).center = new Vector3(0, Content.texture.height * -0.5f, 1);

        if (_data.TimerEnabled)
        {
            Timer.Initialize(_data.RemainingTimeInSec, true);
        }

        _doneSetup = true;
        onSetupComplete(true);
    }

    public IEnumerator Show(NavigationIconData data)
    {
        if (TutorialManager.Instance.InTutorial)
        {
            yield break;
        }

        // After the object is activated, one frame is allowed to pass before the object is checked
        // and Setup starts.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
        }

        // If a parent is inactive, the icon cannot show, so setup is skipped and both flags stay
        // unset.
        if ( !gameObject.activeInHierarchy )
            yield break;

        yield return StartCoroutine(Setup(data, OnFinishedSetup));
    }

    private void OnFinishedSetup(bool success)
    {
        if (!success)
        {
            return;
        }

        Timer.Show();
        StartCoroutine(base.Show(false));
    }




    IEnumerator WebPlayerBaseShow(bool disableInput, float showTime = -1, System.Action callback = null)
    {
        if (IsOpen)
        {
            yield break;
        }

        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
        }

        yield return StartCoroutine(_guiFader.FadeIn(callback));
        StartCoroutine(WebPlayerBaseBaseShow(disableInput, showTime));
    }

    /// <summary>
    /// Locks input and dims the background when the popup is set to do so, and schedules
    /// WebPlayerClose by name when showTime is positive.
    /// </summary>
    IEnumerator WebPlayerBaseBaseShow(bool disableInput, float showTime = -1, System.Action callback = null)
    {
        _disableInput = disableInput;
        IsOpen = true;

        if (_disableInput)
            _inputMode = JellyServiceLocator.InputManager.LockInput(new PirateKings.Input.InputLockRequest(PirateKings.Input.InputMode.None, name, "Show popup"));
        if (AffectsGUIBackground)
            ShowDarkBackground();

        SetModals();

        if (showTime > 0.0f)
            Invoke("WebPlayerClose", showTime);

        yield break;
    }

    /// <summary>
    /// Undoes WebPlayerBaseBaseShow, and releases the input lock only if that call took one.
    /// </summary>
    void WebPlayerClose()
    {
        IsOpen = false;
        if (AffectsGUIBackground)
            DarkBackgrounds.Instance.Close(BackgroundType);
        JellyServiceLocator.InputManager.ClearModal();
        if (_disableInput)
            JellyServiceLocator.InputManager.UnlockInput(_inputMode);
    }


    public void Hide()
    {
        base.Close(HideTimer);
    }

    private void HideTimer()
    {
        Timer.Hide();
    }

    /// <summary>
    /// Always answers false to the base popup's close-event query.
    /// </summary>
    protected override bool GotCloseEvent()
    {
        return false;
    }

    public void Clicked()
    {
        // Only the PromoPopup kind of Image icon does something; other Image icons fall through
        // without acting or logging.
        switch (_data.PromotionType)
        {
            case PromotionalIconType.Image:
                if (_data.Type == NavigationIconType.PromoPopup)
                    GUIManager.Instance.SendPromoDataReceivedSignal(LoginResponseContainer.LoginResponse.PromotionalData, PromoPopupTriggerType.NavButton);
                break;
            case PromotionalIconType.CashStore:
                GUIManager.Instance.ShowCashPremiumStore(PremiumStore.PremiumStoreAnalytics.OpenStoreButton.PromoIcon.ToString());
                break;
            case PromotionalIconType.SpinStore:
                GUIManager.Instance.ShowSpinPremiumStore(PremiumStore.PremiumStoreAnalytics.OpenStoreButton.PromoIcon.ToString());
                break;
            default:
                Debugger.Log("Navigation icon clicked, but no navigation type was defined for it", Debugger.LogLevelType.Error);
                break;
        }
    }
}
