/*
 * A spin runs in three stages. Spin checks the spin balance against the bet's cost, starts the
 * view spinning and sends the server request; the reply picks the slot the view stops on; the
 * view's landing event then applies the result. The reply is held in _spinResponse from its
 * arrival until the landing handler reads it. Button down and up bracket a hold coroutine, and
 * _clickTakenByHold lets the click that ends a finished hold pass without spinning. An auto spin
 * enters Spin through the controller's start event and again after each landing that is not an
 * attack.
 */
using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.Signals.Attack;
using PirateKings.Collections.Utils;
using PirateKings.Framework.GameElements;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Gameplay.Wheel;
using PirateKings.Framework.Signals.WinnersWheel;
using PirateKings.Game.AutoSpin;
using PirateKings.Managers.Analytics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main wheel's scene singleton: the spin button, hidden while the player is away from the
/// wheel (an attack), and the spin events. A tap spins at the current bet, or stops a running auto
/// spin; holding the button through the auto spin's ignition times starts it (below its island,
/// the locked popup shows instead; with the login's tutorial flag, the tutorial shows first, once,
/// and its close starts it). The result shows once the wheel lands; an attack slot starts the
/// attack, else the wheel screen's actions run and a running auto spin spins again.
/// </summary>
public class Wheel : JellySingletonHolder<IWheel, Wheel>, IWheel
{
    [SerializeField] private Button _spinButton;
    [SerializeField] private PirateKingWheelView _wheelView;

    private SpinWheelResponse _spinResponse;
    /// <summary>
    /// The pending hold coroutine, or null when there is none; it is cleared on release or when the
    /// wait ends.
    /// </summary>
    private Coroutine _hold;
    /// <summary>
    /// Set when a hold reaches its end, so that the click fired on release is swallowed once
    /// instead of spinning or stopping the auto spin.
    /// </summary>
    private bool _clickTakenByHold;

    public event Action<bool> OnSpinStarted;
    public event Action<WheelSegmentEconomy> OnFinishSpin;

    public bool IsButtonVisible
    {
        get { return _spinButton.gameObject.activeSelf; }
    }

    private static IAutoSpinController AutoSpinController
    {
        get { return JellyServiceLocator.AutoSpinController; }
    }

    private void Start()
    {
        _spinButton.onClick.AddListener(OnSpinButtonClicked);
        _wheelView.StartSpinning += OnWheelStartedSpinning;
        _wheelView.EndSpinning += OnWheelLanded;
        // The controller's start event makes the first auto spin; the later ones come from
        // OnWheelLanded.
        AutoSpinController.OnStart += OnAutoSpinStarted;
    }

    private void OnDestroy()
    {
        AutoSpinController.OnStart -= OnAutoSpinStarted;
    }

    public void SetButtonVisibility(bool isVisible)
    {
        _spinButton.gameObject.SetActive(isVisible);
    }

    public void OnSpinButtonDown()
    {
        // A hold only starts while no auto spin runs, so a press during an auto spin ends in a
        // plain click that stops it.
        if (AutoSpinController.AutoSpinFeatureFlagEnabled && !AutoSpinController.IsAutoSpinRunning)
        {
            _hold = StartCoroutine(StartAutoSpinAfterIgnition());
        }
    }

    public void OnSpinButtonUp()
    {
        // Releasing before the wait ends cancels the hold, and the click that follows acts as a
        // normal tap.
        if (_hold != null)
        {
            StopCoroutine(_hold);
            _hold = null;
        }
    }

    public void Spin(bool isAutoSpin)
    {
        // A call while the view still spins does nothing, so repeated taps or an auto spin
        // re-entry send no second request.
        if (_wheelView.IsSpinning)
        {
            return;
        }

        IWheelBetsController wheelBetsController = GetInstance<IWheelBetsController>();
        // Example: with 3 spins and a bet costing 5, the auto spin is stopped and the out-of-spins
        // signal fires instead of a spin.
        if (GameManager.Instance.Spins < wheelBetsController.CurrentWheelBetMultiplier.SpinsCost)
        {
            AutoSpinController.StopAutoSpin(false);
            GetInstance<OutOfSpinsSignal>().Dispatch();
            return;
        }

        // The view starts spinning before the server answers, and the reply only decides where it
        // stops.
        _wheelView.StartSpin(isAutoSpin);
        JellyServiceLocator.CkmClient.SpinWheel(wheelBetsController.CurrentBetMultiplier, response => OnSpinResponse(response, wheelBetsController));
    }

    private void OnSpinButtonClicked()
    {
        if (_clickTakenByHold)
        {
            _clickTakenByHold = false;
        }
        else if (AutoSpinController.IsAutoSpinRunning)
        {
            AutoSpinController.StopAutoSpin(true);
        }
        else
        {
            Spin(false);
        }
    }

    private IEnumerator StartAutoSpinAfterIgnition()
    {
        // The hold lasts the sum of the three ignition phases; for example, 0.5 + 1 + 0.5 seconds
        // means a 2-second hold.
        yield return new WaitForSeconds(AutoSpinController.PreIgnitionTimeSecs + AutoSpinController.IgnitionTimeSecs + AutoSpinController.FullIgnitionTimeSecs);
        _hold = null;
        // Set before any branch, so the release click is swallowed even when the locked popup
        // shows.
        _clickTakenByHold = true;
        if (!AutoSpinController.IsMinIslandLevelAchieved)
        {
            AutoSpinController.ShowAutoSpinTutorialPopup(true);
        }
        else if (AutoSpinController.IsShowTutorialPopupFlag && !AutoSpinController.HasShownTutorialPopup)
        {
            AutoSpinController.ShowAutoSpinTutorialPopup(false, StartAutoSpin);
        }
        else
        {
            StartAutoSpin();
        }
    }

    private static void StartAutoSpin()
    {
        AutoSpinController.IsAutoSpinActiveUserCtrl = true;
        AutoSpinController.StartAutoSpin();
    }

    private void OnAutoSpinStarted()
    {
        Spin(true);
    }

    private void OnSpinResponse(SpinWheelResponse response, IWheelBetsController wheelBetsController)
    {
        if (!response.IsValid)
        {
            // An invalid reply cancels the view's spin, stops any auto spin and shows the server
            // error popup, and _spinResponse keeps the previous reply.
            _wheelView.CancelSpin();
            AutoSpinController.StopAutoSpin(false);
            GUIManager.Instance.ShowSimpleTextPopup(SimpleTextPopup.MessageTextType.ServerError);
            return;
        }

        _spinResponse = response;
        // The slot id is looked up in the current bet multiplier's economies, and the view's
        // landing event passes that economy back.
        _wheelView.StopOnSlot(wheelBetsController.CurrentWheelBetMultiplier.GetEconomyById(response.SlotId));
    }

    private void OnWheelStartedSpinning(bool isAutoSpin)
    {
        OnSpinStarted.SafeInvoke(isAutoSpin);
        GetInstance<WheelSpinStartSignal>().Dispatch();
    }

    private void OnWheelLanded(WheelSegmentEconomy economy)
    {
        OnFinishSpin.SafeInvoke(economy);
        GetInstance<WheelSpinEndSignal>().Dispatch(economy);
        // Uses the reply that was stored when the slot was chosen.
        ShowSpinResult(_spinResponse);
        if (economy.EconomyType == WheelEconomyType.Golden)
        {
            JellyServiceLocator.AnimationsEventBus.ReportGoldenWedgeAnimationEnded();
        }

        if (economy.EconomyType == WheelEconomyType.Attack)
        {
            // An attack stops the auto spin and skips the wheel screen actions; the attack
            // sequence gets the whole reply.
            AutoSpinController.StopAutoSpin(false);
            GetInstance<StartAttackSequenceSignal>().Dispatch(_spinResponse, false);
            return;
        }

        GetInstance<IWheelScreenActionsQueue>().Trigger();
        if (AutoSpinController.IsAutoSpinRunning)
        {
            // Chains the next auto spin directly, and Spin's own balance check stops it when spins
            // run out.
            Spin(true);
        }
    }

    private void ShowSpinResult(SpinWheelResponse response)
    {
        SpinBar.Instance.UpdateSpinsBarVisual(GameManager.Instance.Spins, true);
        SpinBar.Instance.ShowNextSpinTimer(GameManager.Instance.Spins);
        GUIManager.Instance.UpdateCash(response.PlayerState.Cash, true);

        if (response.WinnersWheelData != null)
        {
            GetInstance<UpdateWinnersWheelProgressSignal>().Dispatch(WinnersWheelUpdateProgressSignalData.CreateFromServerData(response.WinnersWheelData));
        }

        var collectionsService = JellyServiceLocator.CollectionsService;
        // Packs are only recorded when the collections service exists and the reply's trigger data
        // is present and valid.
        if (collectionsService != null && response.CollectiblesTriggerData != null && response.CollectiblesTriggerData.IsValid())
        {
            AnalyticsManager.SendAlbumPacksReceivedEvent(new AnalyticsPackReceivedData { Packs = response.CollectiblesTriggerData.Packs });
            collectionsService.AddUnclaimedPacks(response.CollectiblesTriggerData.Packs, response.CollectiblesTriggerData.TextData);
            OpenCardPackUtil.TryPlayShowCardPackFx();
        }
    }

    private static T GetInstance<T>()
    {
        return JellyServiceLocator.GameplayContext.GetInstance<T>();
    }
}
