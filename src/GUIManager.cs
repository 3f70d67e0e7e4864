/*
 * Drives the main-scene HUD from calls made by other scene code, and opens the premium store and
 * promo popup by dispatching signals fetched from the gameplay service locator. UpdateCash records
 * each new cash value in _cash before drawing it, and CountCash checks that field on every frame,
 * so a later update ends an earlier count instead of both writing the label. The promotion button
 * falls back to the login's promotion when none is passed in.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's HUD: cash, stars (the player's rank points), player name, the defense shield,
/// the side menu, top-right menu and navigation buttons, the out-of-spins popup and the simple text
/// popup. Animated cash counts up to the new value over a short time.
/// </summary>
public class GUIManager : JellySingletonHolder<GUIManager, GUIManager>
{
    [SerializeField] private Text _cashText;
    [SerializeField] private Text _starsText;
    [SerializeField] private Text _playerNameText;
    [SerializeField] private GameObject _defenseShield;
    [SerializeField] private GameObject _sideMenu;
    [SerializeField] private GameObject _topRightMenu;
    [SerializeField] private GameObject _navigationButtons;
    [SerializeField] private GameObject _outOfSpinsPopup;
    [SerializeField] private SimpleTextPopup _simpleTextPopup;
    [SerializeField] private PirateKings.Assets.Scripts.Framework.Views.NavButtons.PromotionalNavButtonView _promotionalNavButton;
    [SerializeField] private float _cashCountTime = 0.5f;

    /// <summary>
    /// The last cash value asked for, not the one on the label; it is the start of the next count
    /// and tells a running count whether it is still current.
    /// </summary>
    private long _cash;

    public event Action<bool> PurchaseCompletelyHandled;
    public event Action OutOfSpinsClosed;

    public SimpleTextPopup SimpleTextPopup
    {
        get { return _simpleTextPopup; }
    }

    public void UpdateCash(long cash, bool animate, bool playSound = true)
    {
        // The count starts from the previous target even if its count has not finished: a count of
        // 100→500 interrupted by 800 restarts as 500→800.
        long from = _cash;
        _cash = cash;
        // Coroutines cannot start on an inactive object, so an inactive HUD sets the text at once
        // instead.
        if (animate && isActiveAndEnabled)
        {
            // The win sound plays only when cash goes up, never on a spend or an unchanged value.
            if (playSound && cash > from)
            {
                AudioManager.Instance?.PlayFX(AudioManager.SoundFXType.WheelWinCashLarge);
            }
            StartCoroutine(CountCash(from, cash));
        }
        else
        {
            _cashText.text = cash.ToString("N0");
        }
    }

    public void UpdateStars()
    {
        _starsText.text = GameManager.Instance.PlayerMetadata.RankPoints.ToString("N0");
    }

    public void UpdatePlayerName(string playerName)
    {
        _playerNameText.text = playerName;
    }

    public void ShowDefenseShield()
    {
        _defenseShield.SetActive(true);
    }

    public void ShowSimpleTextPopup(SimpleTextPopup.MessageTextType type)
    {
        // The popup's Show coroutine runs on this component, so it stops if the HUD is
        // deactivated.
        StartCoroutine(_simpleTextPopup.Show(type));
    }

    public void ShowOutOfSpins(PopupTrigger trigger)
    {
        _outOfSpinsPopup.SetActive(true);
    }

    public void HideOutOfSpins()
    {
        _outOfSpinsPopup.SetActive(false);
        // Listeners hear of the close only after the popup is already hidden.
        OutOfSpinsClosed?.Invoke();
    }

    public void ShowSideMenu()
    {
        _sideMenu.SetActive(true);
    }

    public void HideSideMenu()
    {
        _sideMenu.SetActive(false);
    }

    public void ShowTopRightMenu()
    {
        _topRightMenu.SetActive(true);
    }

    public void HideTopRightMenu()
    {
        _topRightMenu.SetActive(false);
    }

    public void ShowNavigationButtons(bool animate)
    {
        _navigationButtons.SetActive(true);
    }

    public void HideNavigationButtons()
    {
        _navigationButtons.SetActive(false);
    }

    #region Store and promotion openers

    public void ShowCashPremiumStore(string openStoreButton)
    {
        ShowPremiumStore(PirateKings.InAppType.Cash, openStoreButton);
    }

    public void ShowSpinPremiumStore(string openStoreButton)
    {
        ShowPremiumStore(PirateKings.InAppType.Spins, openStoreButton);
    }

    /// <summary>
    /// Shows the promotion button while there is a promotion: the one given or, with none, the login's.
    /// </summary>
    public void ShowPromotionalIcon(PirateKings.Framework.DataTypes.PromoPopupData promoData)
    {
        // An explicit promotion wins; the login's is used only when the argument is null.
        _promotionalNavButton.SetShown((promoData ?? LoginResponseContainer.LoginResponse.PromotionalData) != null);
    }

    /// <summary>
    /// Hands the promotion to the promo popup; the trigger tells whether the nav button asked for it.
    /// </summary>
    public void SendPromoDataReceivedSignal(PirateKings.Framework.DataTypes.PromoPopupData promoData, PirateKings.Framework.DataTypes.PromoPopupTriggerType trigger)
    {
        if (promoData != null)
        {
            // The flag is written onto the caller's object before dispatch; a null promotion is
            // still dispatched as null.
            promoData.TriggeredByNavButton = trigger == PirateKings.Framework.DataTypes.PromoPopupTriggerType.NavButton;
        }

        MideRel.JellyServiceLocator.GameplayContext.GetInstance<PirateKings.Framework.Signals.Popups.ShowPromoPopupSignal>().Dispatch(promoData);
    }

    /// <summary>
    /// The button is a PremiumStoreAnalytics.OpenStoreButton name; an unknown name reads as None.
    /// </summary>
    private static void ShowPremiumStore(PirateKings.InAppType inAppType, string openStoreButton)
    {
        PirateKings.PremiumStoreAnalytics.OpenStoreButton button;
        // The parse is case-sensitive, so the name must match the enum member exactly.
        Enum.TryParse(openStoreButton, out button);
        var data = new PirateKings.Assets.Scripts.Framework.Signals.PremiumStore.ShowPremiumStoreSignalData { InAppType = inAppType, ButtonUsedToOpenStore = button };
        MideRel.JellyServiceLocator.GameplayContext.GetInstance<PirateKings.Assets.Scripts.Framework.Signals.PremiumStore.ShowPremiumStoreSignal>().Dispatch(data);
    }

    #endregion

    private IEnumerator CountCash(long from, long to)
    {
        // The loop also ends as soon as a newer UpdateCash changes _cash. With 0.5 s, 100→500
        // shows 300 at 0.25 s; the cast truncates any fraction.
        for (float t = 0f; t < _cashCountTime && _cash == to; t += Time.deltaTime)
        {
            _cashText.text = ((long)Mathf.Lerp(from, to, t / _cashCountTime)).ToString("N0");
            yield return null;
        }

        // A superseded count leaves the label to the newer count; a zero count time skips the loop
        // and lands here.
        if (_cash == to)
        {
            _cashText.text = to.ToString("N0");
        }
    }
}
