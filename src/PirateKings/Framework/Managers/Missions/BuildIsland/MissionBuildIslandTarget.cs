/*
 * Runs the build-island target scene. Start fills the UI and shop with the target's cash, progress
 * and goal text. It then wires the back button, shop item clicks and the shop's open and close
 * events, which move the camera up and down. A shop item click becomes an upgrade request carrying
 * mission, target index and item type. The back button, and any transition the base class asks
 * for, send the player to the mission card once. OnDestroy removes each handler Start added, in
 * the same pairs, before the base cleanup.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Managers.Missions;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework.Signals.Missions.BuildIsland;
using PirateKings.Framework.Views.BuildIsland;

namespace PirateKings.Framework.Managers.Missions.BuildIsland
{
    /// <summary>
    /// Scene controller of the build-island target: fills the UI from the target, asks for an
    /// upgrade when a shop item is chosen, moves the camera with the shop and leaves for the card
    /// on the back button.
    /// </summary>
    public class MissionBuildIslandTarget : MissionTargetMinigameBase
    {
        [Inject] public BuildIslandMissionTargetData TargetData { get; set; }
        [Inject] public IBuildIslandUiManager UiManager { get; set; }
        [Inject] public IBuildIslandShopView ShopView { get; set; }
        [Inject] public IBuildIslandCameraManager CameraManager { get; set; }
        [Inject] public UpgradeIslandItemSignal UpgradeIslandItemSignal { get; set; }
        [Inject] public GoFromBuildIslandToMissionCardSignal GoToMissionCardSignal { get; set; }

        protected override MissionTargetType TargetMinigameType
        {
            get { return MissionTargetType.BuildIsland; }
        }

        protected override void Start()
        {
            // The base class starts first, before this scene uses its injected objects.
            base.Start();
            // Without description data the goal text is empty, and both the UI and the shop get
            // that same empty text.
            var goalText = TargetData.TargetDescriptionData != null ? TargetData.TargetDescriptionData.InTargetGoal : string.Empty;
            UiManager.InitCashBar(TargetData.PlayerCash);
            UiManager.InitProgressBar(TargetData.CurrentProgressValue, TargetData.GoalValue);
            UiManager.InitGoalText(goalText);
            ShopView.UpdateShopGoal(goalText);

            UiManager.BackButtonClicked += OnBackButtonClicked;
            ShopView.ItemClicked += OnShopItemClicked;
            // The camera manager's own methods are the handlers, so opening the shop moves the
            // camera up and closing it moves it down.
            ShopView.ShopOpened += CameraManager.MoveCameraUp;
            ShopView.ShopClosed += CameraManager.MoveCameraDown;
            SubscribeToAndroidEvents();
            SubscribeToMissionTimerEnd();
        }

        protected override void OnDestroy()
        {
            // When the back button has already dropped this handler, removing it again changes
            // nothing.
            UiManager.BackButtonClicked -= OnBackButtonClicked;
            ShopView.ItemClicked -= OnShopItemClicked;
            ShopView.ShopOpened -= CameraManager.MoveCameraUp;
            ShopView.ShopClosed -= CameraManager.MoveCameraDown;
            UnSubscribeFromAndroidEvents();
            UnsubscribeFromMissionTimerEnd();
            base.OnDestroy();
        }

        protected override void TransitionToMissionCardScene()
        {
            // Uses the same exit path as the back button, so the handler is dropped and the exit
            // is sent only once.
            OnBackButtonClicked();
        }

        private void OnShopItemClicked(IslandItemType itemType)
        {
            // The request only names the item and the target; this class does not change cash or
            // progress itself.
            UpgradeIslandItemSignal.Dispatch(new UpgradeItemSignalData
            {
                MissionId = TargetData.MissionId,
                TargetIndex = TargetData.TargetIndex,
                IslandItemType = itemType
            });
        }

        /// <summary>
        /// The back button is dropped first, so a second press cannot leave twice.
        /// </summary>
        private void OnBackButtonClicked()
        {
            UiManager.BackButtonClicked -= OnBackButtonClicked;
            GoToMissionCardSignal.Dispatch(new ExitTargetSceneData { TargetType = MissionTargetType.BuildIsland });
        }
    }
}
