/*
 * Manages the mission card screen on top of a map controller. Initialize stores the card data and
 * current index, builds the map and wires each target button to a click handler; OpenMissionCard
 * then animates the card in and centers the map on the current target. A click goes out as a
 * signal only for the current, interactable target while input is unlocked.
 * PlayTargetCompletedFlow advances the current index, animates the trail, shows prizes and then
 * enables the next target or completes the mission. A timer-ended signal, subscribed in Initialize
 * and removed on close, locks input, greys the trail and shows the mission-end popup, but only
 * while the card's camera is on.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Managers.Mission_card;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Framework.Views.MissionCard;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Services;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Managers.MissionCard
{
    /// <summary>
    /// Runs the mission card scene: builds the map from the card, sends the player to the current
    /// target, plays the trail and prizes when a target is completed, reports a completed mission,
    /// and shows the mission-end popup when the mission's time runs out while the card is shown.
    /// </summary>
    public class MissionCardManager : MonoBehaviour, IMissionCardManager
    {
        [SerializeField] private MissionCardView _missionCardView;
        [SerializeField] private Camera _missionCardCamera;
        [SerializeField] private AudioListener _audioListener;

        /// <summary>
        /// Set in Initialize; CompleteMission reads its grand prize and mission id from it.
        /// </summary>
        private MissionCardData _missionCardData;
        /// <summary>
        /// Indexed by target index and filled by ListenToTargets in the order the map returned the
        /// targets.
        /// </summary>
        private Button[] _targetButtons = new Button[0];
        /// <summary>
        /// The only target whose click dispatches. After the last target completes it stays on that
        /// completed index.
        /// </summary>
        private int _currentTargetIndex;
        /// <summary>
        /// Set by LockInput and cleared by UnlockInput; clicks are ignored while it is set.
        /// </summary>
        private bool _isInputLocked;

        #region Injections

        [Inject] public IMissionCardMapController MapController { get; set; }
        [Inject] public MissionCardFxManager FxManager { get; set; }
        [Inject] public IMissionsService MissionsService { get; set; }
        [Inject] public IGameCameraService CameraService { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        [Inject] public ActiveMissionData ActiveMissionData { get; set; }
        [Inject] public MissionTimerEndedSignal MissionTimerEndedSignal { get; set; }
        [Inject] public GoToTargetFromMissionCardSignal GoToTargetFromMissionCardSignal { get; set; }
        [Inject] public GoToMainSceneFromMissionCardSignal GoToMainSceneFromMissionCardSignal { get; set; }
        [Inject] public HandleMissionEndSignal HandleMissionEndSignal { get; set; }

        #endregion

        public MissionTriggerSource MissionTriggerSource { get; private set; }

        public IPromise Initialize(MissionCardData missionCardData, int currentTargetIndex, MissionTriggerSource missionTriggerSource)
        {
            _missionCardData = missionCardData;
            _currentTargetIndex = currentTargetIndex;
            MissionTriggerSource = missionTriggerSource;
            // Removing first means a second Initialize call leaves exactly one subscription.
            MissionTimerEndedSignal.RemoveListener(OnMissionTimerEnded);
            MissionTimerEndedSignal.AddListener(OnMissionTimerEnded);

            // One map entry per target, in index order, with its type, status and whether it pays
            // prizes, which the map shows as a chest.
            var mapData = new TargetMapData[missionCardData.TargetsAmount];
            for (var i = 0; i < mapData.Length; i++)
            {
                var target = missionCardData.GetTargetInfo(i);
                mapData[i] = new TargetMapData { TargetType = target.TargetType, Status = target.Status, HasChest = target.HasPrizes };
            }

            // Resolves only after the buttons are wired, so callers that wait on it find
            // _targetButtons filled.
            return MapController.BuildMap(mapData).Then(targets => ListenToTargets(targets));
        }

        /// <summary>
        /// The first opening scrolls over the whole map first. A mission without time left shows
        /// its end popup once the card is open.
        /// </summary>
        public IPromise OpenMissionCard(bool wasMissionCardOpened, int currentTargetIndex)
        {
            // The trail is placed at the current target, without animating, before the card shows.
            MapController.SetTrailToIndex(currentTargetIndex, false);
            return _missionCardView.PlayShowCardAnimation()
                .Then(() => wasMissionCardOpened ? Promise.Resolved() : MapController.PlayIntroductionAnimation())
                .Then(() =>
                {
                    // Centering comes after any introduction scroll, so it is the final scroll
                    // position.
                    MapController.CenterScrollOnIndex(currentTargetIndex);
                    // Zero or negative time left calls the handler directly; the handler still
                    // returns early if the card's camera is off.
                    if (ActiveMissionData.RemainingTimeInSeconds <= 0)
                    {
                        OnMissionTimerEnded();
                    }
                });
        }

        public IPromise CloseMissionCard()
        {
            // Unsubscribed before the hide animation, so a timer end during it shows no popup.
            MissionTimerEndedSignal.RemoveListener(OnMissionTimerEnded);
            return _missionCardView.PlayHideCardAnimation();
        }

        /// <summary>
        /// Resolves once the trail reached the chest of a target with prizes; the prizes, the rest
        /// of the trail and the input unlock follow. Without prizes it resolves when the trail
        /// reached the next target, or when the completed mission's grand prize is collected.
        /// </summary>
        public IPromise PlayTargetCompletedFlow(MissionTargetInfo currentTarget, MissionTargetInfo nextTarget)
        {
            // The completed button is disabled and the current index moves on before any animation
            // starts. With no next target the index stays on the completed one.
            var completedIndex = currentTarget.TargetIndex;
            _targetButtons[completedIndex].interactable = false;
            _currentTargetIndex = nextTarget != null ? nextTarget.TargetIndex : completedIndex;

            if (currentTarget.HasPrizes)
            {
                // The returned promise resolves once the trail reaches the chest; the prizes and
                // the rest of the trail run on in PlayPrizesAndMoveOn without being waited on.
                return MapController.AnimateTrailIndexToChest(completedIndex)
                    .Then(() => PlayPrizesAndMoveOn(currentTarget, nextTarget));
            }

            // For example, with three targets, completing target 1 without prizes animates from
            // its stop to target 2's; completing target 2 goes to the grand prize instead and then
            // completes the mission.
            var trail = nextTarget != null ? MapController.AnimateTrailIndexToNext(completedIndex) : MapController.AnimateTrailIndexToGrandPrize(completedIndex);
            return trail.Then(() => OnTrailReachedNext(nextTarget));
        }

        public void EnableCamera(bool turnOn)
        {
            // OnMissionTimerEnded reads this camera's active state to decide whether the card is
            // showing.
            _missionCardCamera.gameObject.SetActive(turnOn);
        }

        public void LockInput()
        {
            _isInputLocked = true;
            // Scrolling and every target button on the map are disabled, and the flag makes
            // OnTargetClicked ignore clicks too.
            MapController.SetInteractable(false);
        }

        public void UnlockInput()
        {
            _isInputLocked = false;
            MapController.SetInteractable(true);
        }

        public void EnableAudioListener()
        {
            // The main camera's listener is turned off before this one is turned on, leaving only
            // the card's listener active.
            CameraService.SetMainCameraAudioListenerState(false);
            _audioListener.enabled = true;
        }

        public void OnBackFromTarget()
        {
            // Scrolls to the current index, which PlayTargetCompletedFlow may have moved on while
            // the target scene was shown.
            MapController.CenterScrollOnIndex(_currentTargetIndex);
            EnableAudioListener();
        }

        private IPromise ListenToTargets(RectTransform[] targets)
        {
            _targetButtons = new Button[targets.Length];
            for (var i = 0; i < targets.Length; i++)
            {
                // Copied into a local so each listener captures its own index instead of the
                // shared loop variable, whose final value would be targets.Length.
                var targetIndex = i;
                // Each target transform must carry a Button.
                _targetButtons[i] = targets[i].GetComponent<Button>();
                _targetButtons[i].onClick.AddListener(() => OnTargetClicked(targetIndex));
            }

            return Promise.Resolved();
        }

        private void OnTargetClicked(int targetIndex)
        {
            // A click counts only when input is unlocked, the target is the current one and its
            // button is interactable.
            if (_isInputLocked || targetIndex != _currentTargetIndex || !_targetButtons[targetIndex].interactable)
            {
                return;
            }

            GoToTargetFromMissionCardSignal.Dispatch(targetIndex);
        }

        private void PlayPrizesAndMoveOn(MissionTargetInfo currentTarget, MissionTargetInfo nextTarget)
        {
            var completedIndex = currentTarget.TargetIndex;
            // Prizes first, then the trail from the chest to the next target or to the grand
            // prize, then the next target or the mission's completion. Input unlocks only when all
            // of that has finished, and Done ends the chain here.
            FxManager.ShowPrizes(currentTarget.Prizes)
                .Then(() => nextTarget != null ? MapController.AnimateTrailChestToNext(completedIndex) : MapController.AnimateTrailIndexToGrandPrize(completedIndex))
                .Then(() => OnTrailReachedNext(nextTarget))
                .Done(UnlockInput);
        }

        private IPromise OnTrailReachedNext(MissionTargetInfo nextTarget)
        {
            // No next target means the completed target was the last, so the mission completes.
            if (nextTarget == null)
            {
                return CompleteMission();
            }

            // The next target's button becomes interactable, so its click can now dispatch.
            _targetButtons[nextTarget.TargetIndex].interactable = true;
            return Promise.Resolved();
        }

        /// <summary>
        /// The grand prize is shown; once collected the server hears the mission was completed and
        /// the mission's end is handled.
        /// </summary>
        private IPromise CompleteMission()
        {
            // The report is sent only after the grand prize is collected, and the end signal is
            // dispatched only after the report resolves.
            return FxManager.ShowPrizes(_missionCardData.GrandPrize)
                .Then(() => MissionsService.ReportMissionCompleted(_missionCardData.MissionId))
                .Then(() => HandleMissionEndSignal.Dispatch());
        }

        /// <summary>
        /// Left to the target scene while one is shown over the card.
        /// </summary>
        private void OnMissionTimerEnded()
        {
            // While the card's camera is off the handler returns and keeps its subscription, so a
            // later signal can still reach it.
            if (!_missionCardCamera.gameObject.activeSelf)
            {
                return;
            }

            // Unsubscribed before the popup, so it shows only once.
            MissionTimerEndedSignal.RemoveListener(OnMissionTimerEnded);
            LockInput();
            MapController.SetTrailBackColor(Color.gray);
            // The popup's callback sends the player back to the main scene.
            var popupData = new MissionTimerEndedPopupData(PopupTrigger.Session, () => GoToMainSceneFromMissionCardSignal.Dispatch());
            PopupManager.ShowPopup(PopupNamesType.MissionEnd, popupData);
        }

        private void OnDestroy()
        {
            // The property stays null if nothing was injected.
            if (MissionTimerEndedSignal != null)
            {
                MissionTimerEndedSignal.RemoveListener(OnMissionTimerEnded);
            }
        }
    }
}
