using System;
using System.Collections.Generic;
using System.IO;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using PirateKings.Assets.Scripts.GUI.Popups;
using PirateKings.Assets.Scripts.Framework.Views.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Leaderboard;
using PirateKings;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals;
using PirateKings.Framework.Views;
using PirateKings.GUI.MainMenu;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GameplayTests : GameTestBase
    {
        /// <summary>
        /// Set by BootIntoGameplay, which every test calls first; both fields are null before that.
        /// </summary>
        private BaseMvcsContext _gameplay;
        private GameplayContextView _view;

        private void BootIntoGameplay()
        {
            BootIntoMainScene();
            _view = UnityEngine.Object.FindObjectOfType<GameplayContextView>();
            _gameplay = (BaseMvcsContext)_view.context;
        }

        /// <summary>
        /// Throws if the path is missing or the child has no TextMeshProUGUI.
        /// </summary>
        private static string Text(Transform parent, string path)
        {
            return parent.Find(path).GetComponent<TextMeshProUGUI>().text;
        }

        [Fact]
        public void TheMainMenuOpensAndClosesItsSideMenu()
        {
            BootIntoGameplay();
            var states = new List<MainMenuState>();
            // Both signals feed the same list, so the final assertion checks their order across
            // the two signals.
            _gameplay.GetInstance<SideMenuOpenStartSignal>().AddListener(states.Add);
            _gameplay.GetInstance<SideMenuClosedSignal>().AddListener(states.Add);
            Transform menu = _view.MainMenuController.transform;

            Click(menu, "openButton");
            // 30 frames let the side menu finish opening before its children are checked.
            Engine.RunFrames(30);
            Assert.True(menu.Find("sideMenu").gameObject.activeSelf);
            // Opening must not create a second MainMenuController.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<MainMenuController>());
            Assert.Null(menu.Find("sideMenu/SettingsButton"));
            Assert.NotNull(menu.Find("sideMenu/ShareGameRegion"));
            Assert.Null(menu.Find("sideMenu/OfferwallButton"));
            Assert.True(menu.Find("sideMenu/BombStrikeButton").gameObject.activeSelf);

            Click(menu, "closeButton");
            Engine.RunFrames(30);

            Assert.False(menu.Find("sideMenu").gameObject.activeSelf);
            // The open-start signal must carry SideMenuOpened and the closed signal Closed, each
            // exactly once and in that order.
            Assert.Equal(new[] { MainMenuState.SideMenuOpened, MainMenuState.Closed }, states);
        }

        [Fact]
        public void TheBetControlsRaiseAndLowerTheMultiplierAndSaveItAfterTheThrottle()
        {
            BootIntoGameplay();
            var bets = _gameplay.GetInstance<IWheelBetsController>();
            Transform controls = _view.BetControlsView.transform;
            // The multiplier starts at 1.
            Assert.Equal(1, bets.CurrentBetMultiplier);

            Click(controls, "increaseButton");
            Click(controls, "increaseButton");
            // Two raises take the multiplier from 1 to 5 and the label follows at once, yet the
            // saved value is still 1, because the save waits out a throttle.
            Assert.Equal(5, bets.CurrentBetMultiplier);
            Assert.Equal("x5", Text(controls, "multiplierText"));
            Assert.Equal(1, SaveManager.LastBetMultiplier);

            // After 30 frames the throttled save has run and holds 5.
            Engine.RunFrames(30);
            Assert.Equal(5, SaveManager.LastBetMultiplier);
        }

        [Fact]
        public void RaisingAtTheTopAndLoweringAtTheBottomWrapAround()
        {
            BootIntoGameplay();
            var bets = _gameplay.GetInstance<IWheelBetsController>();
            Transform controls = _view.BetControlsView.transform;

            // Lowering from the bottom value 1 wraps to 10, and raising from 10 wraps back to 1.
            Click(controls, "decreaseButton");
            Assert.Equal(10, bets.CurrentBetMultiplier);
            Click(controls, "increaseButton");
            Assert.Equal(1, bets.CurrentBetMultiplier);
        }

        [Fact]
        public void TheLeaderboardShowsFriendsThenGlobalWithThePlayerInPlaceAndItsCloseButtonClosesIt()
        {
            BootIntoGameplay();
            // The rival gets 100 more stars than the player, so it ranks above them on the list
            // that holds both.
            Player rival = Server.AddPlayer();
            rival.Stars = ThePlayer.Stars + 100;
            var woodBar = _gameplay.GetInstance<ITopWoodBar>();
            Transform list = _view.TopWoodBarView.transform.Find("LeaderboardContent/itemList");

            woodBar.Show(TopWoodBarContentType.Leaderboard);
            // This result is not checked; the assertion on the next line decides. On the tab shown
            // first the player is ranked 1.
            Engine.RunUntil(() => list.Find("PlayerRow/indexText").GetComponent<TextMeshProUGUI>().text == "1", 300);
            Assert.Equal("1", Text(list, "PlayerRow/indexText"));
            Assert.Equal(LoginResponseContainer.LoginResponse.PlayerMetaData.Name, Text(list, "PlayerRow/playerName"));

            // Switching on the left toggle changes lists, and two frames are enough for the rows
            // to refresh; the player drops to 2 behind the rival.
            _view.TopWoodBarView.transform.Find("leftButton").GetComponent<Toggle>().isOn = true;
            Engine.RunFrames(2);

            Assert.Equal("2", Text(list, "PlayerRow/indexText"));
            // The rival's row comes first, under the name built from its public id.
            Assert.Equal("Pirate " + rival.PublicId, list.GetComponent<LeaderboardItemList>().Items[0].transform.Find("playerName").GetComponent<TextMeshProUGUI>().text);

            // The close button sits on LeaderboardContent, the list's parent.
            Click(list.parent, "closeButton");
            Assert.True(Engine.RunUntil(() => !woodBar.IsOpen, 60));
        }

        [Fact]
        public void TheCashBarShowsThePlayersCash()
        {
            BootIntoGameplay();

            Transform bar = _view.CashBarView.transform;

            // N0 formatting adds group separators and no decimals; the text is polled because the
            // value arrives after boot.
            Assert.True(Engine.RunUntil(() => Text(bar, "topBarCash/cashText") == ThePlayer.Cash.ToString("N0"), 60));
        }

        [Fact]
        public void TheFreeChestButtonWithNoVideoShowsTheNoVideoPopupOnceTheSideMenuCloses()
        {
            BootIntoGameplay();
            Transform menu = _view.MainMenuController.transform;
            // The popup is found under the popup manager by the enum member's name, and the
            // reference is kept while it is inactive so its activeSelf can be read later.
            GameObject popup = UnityEngine.Object.FindObjectOfType<PopupManagerView>().transform.Find(PopupNamesType.NoFreeChestVideo.ToString()).gameObject;
            // The transition to the MainMenu state is requested and awaited before the side menu
            // opens.
            TransitionManager.Instance.TransitionPromised(TransitionManager.TransitionState.MainMenu);
            Assert.True(Engine.RunUntil(() => TransitionManager.Instance.CurrentState == TransitionManager.TransitionState.MainMenu, 60));
            Click(menu, "openButton");
            Engine.RunFrames(30);

            // Two frames after the click the popup is still hidden; it shows only once the side
            // menu has closed and its 30 frames have run.
            Click(menu, "sideMenu/MenuFreeChestVideoButton");
            Engine.RunFrames(2);
            Assert.False(popup.activeSelf);
            Click(menu, "closeButton");
            Engine.RunFrames(30);

            Assert.True(popup.activeSelf);
        }

        [Fact]
        public void AStorePurchaseComesBackUnpaidAndReleasesTheInput()
        {
            BootIntoGameplay();
            long cashBefore = ThePlayer.Cash;
            // The cast to the concrete LegacyInputManager gives access to CurrentInputMode.
            var input = (PirateKings.Input.LegacyInputManager)_gameplay.GetInstance<PirateKings.Input.ILegacyInputManager>();
            var console = new StringWriter();
            TextWriter stdout = Console.Out;
            // The purchase outcome is read from log output, so the console is redirected; the
            // finally restores it even when a wait or assertion throws.
            Console.SetOut(console);
            try
            {
                _gameplay.GetInstance<ITopWoodBar>().Show(TopWoodBarContentType.PremiumStore);
                Transform store = _view.TopWoodBarView.transform.Find("PremiumStoreContent");
                // Waits until the store has built at least one item view, then buys the first one.
                Assert.True(Engine.RunUntil(() => store.GetComponentsInChildren<PirateKings.Assets.Scripts.Framework.Views.PremiumStore.PremiumStoreItemView>().Length > 0, 60));

                Click(store.GetComponentsInChildren<PirateKings.Assets.Scripts.Framework.Views.PremiumStore.PremiumStoreItemView>()[0].transform, "buyButton");
                Engine.RunFrames(5);
            }
            finally
            {
                Console.SetOut(stdout);
            }

            // The purchase must end canceled, leave the input mode at All and leave the server's
            // cash unchanged.
            Assert.Contains("InApp_Purchase_Canceled", console.ToString());
            Assert.Equal(PirateKings.Input.InputMode.All, input.CurrentInputMode);
            Assert.Equal(cashBefore, ThePlayer.Cash);
        }

        private Player OfferAttackAndWaitForTheTargetButtons()
        {
            // Spins until a slot of type Attack lands; nothing here caps the number of spins.
            while (TapSpin().EconomyType != WheelEconomyType.Attack)
            {
            }
            // The target is the player the server stored as this player's AttackTargetKey.
            Player target = Server.FindPlayer(ThePlayer.AttackTargetKey);
            // activeInHierarchy also requires every parent to be active, so the wait covers the
            // whole button panel being shown during the Attack state.
            Assert.True(Engine.RunUntil(() => TransitionManager.Instance.CurrentState == TransitionManager.TransitionState.Attack
                && AttackButtons.Instance.transform.Find("shipsButton").gameObject.activeInHierarchy, 600));
            return target;
        }

        private string FireAt(string button)
        {
            // Log output from the click until an attack popup shows is captured and returned; the
            // console is restored in finally.
            var log = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(log);
            try
            {
                Click(AttackButtons.Instance.transform, button);
                // The result is not checked here; callers read ShownAttackPopup afterwards.
                Engine.RunUntil(() => ShownAttackPopup() != null, 1200);
            }
            finally
            {
                Console.SetOut(stdout);
            }
            return log.ToString();
        }

        private static AbstractActionPopup ShownAttackPopup()
        {
            // The "(Clone)" suffix and activeInHierarchy pick the popup instance on screen; the
            // method returns null when none is shown.
            return Array.Find(UnityEngine.Object.FindObjectsOfType<AbstractActionPopup>(), popup => popup.name.EndsWith("(Clone)") && popup.gameObject.activeInHierarchy);
        }

        [Fact]
        public void AnAttackFromASpinShowsTheTargetsIslandWithTheTargetButtons()
        {
            BootIntoGameplay();

            Player target = OfferAttackAndWaitForTheTargetButtons();

            // AttackManager's target matches the server's choice, and the island built for the
            // attack carries the target's ship level, taken from ItemLevels[0].
            Assert.Equal(target.PublicId, AttackManager.Instance.CurrentTarget.PublicId);
            Assert.True(AttackButtons.Instance.transform.Find("animalsButton").gameObject.activeInHierarchy);
            Assert.Equal(Island.IslandType.AttackIsland, IslandManager.Instance.AttackIsland.Type);
            Assert.Equal(target.ItemLevels[0], IslandManager.Instance.AttackIsland[IslandItemType.Ships].Level);
        }

        [Fact]
        public void AShotAtAShieldedTargetIsBlockedPaysTheBlockAndReturnsToTheWheel()
        {
            BootIntoGameplay();
            Player target = OfferAttackAndWaitForTheTargetButtons();
            long cashBefore = ThePlayer.Cash;

            string log = FireAt("shipsButton");

            // The captured log must hold the AttackRandom request line.
            Assert.Contains("AttackRandom -> 200", log);
            // The shot uses up the shield, so Shields falls to 0, the item stays undamaged and the
            // attacker gets the block payout of 30,000.
            Assert.Equal(0, target.Shields);
            Assert.Equal(cashBefore + 30000, ThePlayer.Cash);
            Assert.False(target.DamagedItems[0]);
            string message = ShownAttackPopup().transform.Find("messageText").GetComponent<TextMeshProUGUI>().text;
            Assert.Contains("blocked your attack, you get", message);
            Assert.Contains("$30,000", message);
            // Afterwards the game must return to the Wheel state with no popup, and
            // Engine.Exceptions must stay empty.
            Assert.True(Engine.RunUntil(() => TransitionManager.Instance.CurrentState == TransitionManager.TransitionState.Wheel && ShownAttackPopup() == null, 600));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AShotWithDoubleHitActivePaysDoubleAndEndsTheDoubleHit()
        {
            BootIntoGameplay();
            OfferAttackAndWaitForTheTargetButtons();
            // Set on the server player after the attack is offered and before firing.
            ThePlayer.IsDoubleHitActive = true;
            long cashBefore = ThePlayer.Cash;

            FireAt("shipsButton");

            // This is the same block as in the shielded test, doubled: 30,000 × 2 = 60,000. The
            // flag must also be cleared on the server.
            Assert.Equal(cashBefore + 60000, ThePlayer.Cash);
            Assert.Contains("$60,000", ShownAttackPopup().transform.Find("messageText").GetComponent<TextMeshProUGUI>().text);
            Assert.False(ThePlayer.IsDoubleHitActive);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AShotAtAnUnshieldedTargetDamagesTheItem()
        {
            BootIntoGameplay();
            Player target = OfferAttackAndWaitForTheTargetButtons();
            // Clearing the shields before firing makes the shot damage the item instead of being
            // blocked.
            target.Shields = 0;

            FireAt("animalsButton");

            // DamagedItems is indexed by the IslandItemType value, and the attack island must show
            // the same item as Damaged.
            Assert.True(target.DamagedItems[(int)IslandItemType.Animals]);
            Assert.Equal(ItemContainer.ItemState.Damaged, IslandManager.Instance.AttackIsland[IslandItemType.Animals].CurrentState);
            Assert.Contains("You damaged", ShownAttackPopup().transform.Find("messageText").GetComponent<TextMeshProUGUI>().text);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheBackKeyClosesTheSideMenuThenTheStoreAndOnTheBareWheelAsksToQuit()
        {
            BootIntoGameplay();
            MainMenuController menu = _view.MainMenuController;
            Click(menu.transform, "openButton");
            Assert.True(menu.IsSideMenuOpen);
            // Each Escape closes the topmost open layer, so the side menu goes first.
            Engine.PressKey(KeyCode.Escape);
            Assert.True(Engine.RunUntil(() => !menu.IsSideMenuOpen, 60));

            // The cash bar's buy button opens the wood bar, which the next Escape closes.
            Click(_view.CashBarView.transform, "buyButton");
            var woodBar = _gameplay.GetInstance<ITopWoodBar>();
            Assert.True(woodBar.IsOpen);
            Engine.PressKey(KeyCode.Escape);
            Assert.True(Engine.RunUntil(() => !woodBar.IsOpen, 60));

            Transform exit = UnityEngine.Object.FindObjectOfType<PopupManagerView>().transform.Find("ExitApplication");
            // With nothing left open, Escape shows the ExitApplication popup, and its yes button
            // sets Engine.QuitRequested.
            Engine.PressKey(KeyCode.Escape);
            Assert.True(Engine.RunUntil(() => exit.gameObject.activeSelf, 60));
            Click(exit, "yesButton");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void TheSideMenusShareButtonStartsTheShareChooser()
        {
            BootIntoGameplay();
            Click(_view.MainMenuController.transform, "openButton");
            var log = new StringWriter();
            TextWriter stdout = Console.Out;
            // The share's Android calls show up only in log output, so the console is captured
            // around the click.
            Console.SetOut(log);
            try
            {
                Click(_view.MainMenuController.transform, "shareButton");
            }
            finally
            {
                Console.SetOut(stdout);
            }

            // The log must hold both the intent's text extra and the call that starts the chooser.
            Assert.Contains("putExtra(, Come and play Pirate Kings with me!)", log.ToString());
            Assert.Contains("Call com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser)", log.ToString());
        }

        [Fact]
        public void APromotionHeldAtLoginShowsOnTheNavButtonWhosePopupOpensTheStore()
        {
            BootIntoGameplay();
            // The promotion is placed on the server player and the game is restarted so that the
            // next login carries it.
            ThePlayer.Promotion = new JObject { ["PromotionId"] = "promo-1", ["PremiumItemType"] = "Cash", ["PremiumItemId"] = "cash_1" };
            // The restart keeps the device data, so the test waits for Main without clicking
            // consent again.
            StartTheGame();
            Assert.True(Engine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main", 600));
            // The restart replaced the gameplay context, so _gameplay is fetched again; _view is
            // not.
            _gameplay = (BaseMvcsContext)UnityEngine.Object.FindObjectOfType<GameplayContextView>().context;

            Transform navButton = UnityEngine.Object.FindObjectOfType<PirateKings.Assets.Scripts.Framework.Views.NavButtons.PromotionalNavButtonView>().transform;
            // Waits for the nav button to show, opens the Promo popup, and its action must open
            // the premium store and hide the popup.
            Assert.True(Engine.RunUntil(() => navButton.Find("button").gameObject.activeSelf, 60));
            Click(navButton, "button");
            Transform popup = UnityEngine.Object.FindObjectOfType<PopupManagerView>().transform.Find("Promo");
            Assert.True(Engine.RunUntil(() => popup.gameObject.activeSelf, 60));
            Click(popup, "actionButton");

            var woodBar = _gameplay.GetInstance<ITopWoodBar>();
            Assert.True(Engine.RunUntil(() => woodBar.IsOpen && woodBar.LastContentType == TopWoodBarContentType.PremiumStore, 60));
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void FastSpinGoesAboveTheLoginsMinimum()
        {
            BootIntoGameplay();
            var fastSpin = MideRel.JellyServiceLocator.FastSpinController;

            // The boundary lies between 10 and 11: 11 spins fast and 10 does not, so a value must
            // be above the minimum.
            Assert.True(fastSpin.ShouldSpinFast(11));
            Assert.False(fastSpin.ShouldSpinFast(10));
        }

        [Fact]
        public void TheTopWoodBarOpensEachOfItsContentsAndCloses()
        {
            BootIntoGameplay();
            var woodBar = _gameplay.GetInstance<ITopWoodBar>();
            // _contents is private, so it is read by reflection; it is indexed by the content
            // type's int value.
            var contents = (GameObject[])typeof(TopWoodBarView).GetField("_contents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(_view.TopWoodBarView);

            foreach (TopWoodBarContentType type in new[] { TopWoodBarContentType.Leaderboard, TopWoodBarContentType.Gifting, TopWoodBarContentType.PremiumStore, TopWoodBarContentType.FriendsConnect })
            {
                woodBar.Show(type);
                Assert.True(Engine.RunUntil(() => woodBar.IsOpen, 60));
                Assert.Equal(type, woodBar.LastContentType);
                Assert.True(contents[(int)type].activeSelf);
                // Exactly one content may be active at a time.
                Assert.Single(contents, content => content.activeSelf);

                // Close returns a coroutine, so it is started on the view and IsOpen is polled
                // until it turns false.
                _view.StartCoroutine(woodBar.Close());
                Assert.True(Engine.RunUntil(() => !woodBar.IsOpen, 60));
            }
        }

    }
}
