/*
 * Plays the wheel in the booted main scene and checks the player's state on the server against the
 * labels, popups and analytics output on the client. Helpers read labels through the SpinBar and
 * GUIManager singletons, ask for the bombs balance and find the spin button. Spins are made by
 * tapping, by clicking the button or by holding it for 50 frames to start auto spin. Some tests
 * change ThePlayer on the server and then call StartTheGame, so the next login brings the new
 * values to the client.
 */
using System;
using System.IO;
using PirateKings;
using PirateKings.Framework;
using PirateKings.Framework.Views;
using PirateKings.Game.AutoSpin;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using MideRel;
using Xunit;

namespace Game.Tests
{
    public class WheelTests : GameTestBase
    {
        private static string SpinBarText
        {
            // Shows current and maximum spins, e.g. "50/50" right after the boot.
            get { return SpinBar.Instance.transform.Find("spinsText").GetComponent<Text>().text; }
        }

        private static string CashText
        {
            get { return GUIManager.Instance.transform.Find("cashText").GetComponent<Text>().text; }
        }

        /// <summary>
        /// Starts at -1 so that any real balance, zero included, ends the wait. If the callback
        /// never runs within 60 frames, the assert fails.
        /// </summary>
        private static int BombsBalance()
        {
            int bombs = -1;
            JellyServiceLocator.BombStrikeService.GetBombsBalance().Done(balance => bombs = balance.CurrentBombsAmount);
            Assert.True(Engine.RunUntil(() => bombs >= 0, 60));
            return bombs;
        }

        private static GameObject SpinButton
        {
            get { return UnityEngine.Object.FindObjectOfType<Wheel>().transform.Find("spinButton").gameObject; }
        }

        [Fact]
        public void TheMainSceneShowsTheLoginsPlayerState()
        {
            BootIntoMainScene();
            Engine.RunFrames(2);
            GameplayContextView view = UnityEngine.Object.FindObjectOfType<GameplayContextView>();

            // The boot gives 50 spins, and the spin bar shows them as current/maximum.
            Assert.Equal(50, GameManager.Instance.Spins);
            Assert.Equal("50/50", SpinBarText);
            Assert.Equal("Pirate " + ThePlayer.PublicId, view.MainMenuController.transform.Find("playerNameText").GetComponent<TextMeshProUGUI>().text);
            // "N0" groups digits and drops decimals using the current culture, e.g. 1234567
            // becomes "1,234,567" in an English culture.
            Assert.Equal(ThePlayer.Cash.ToString("N0"), view.MainMenuController.transform.Find("cashText").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("avatar_default", view.MainMenuController.SelectedAvatarId);
            Assert.Equal("0", view.CashBarView.transform.Find("starsText").GetComponent<TextMeshProUGUI>().text);
        }

        [Fact]
        public void SpinsAtOneAndARaisedBetSpendTheirCostAndPayTheSlotTheServerPicked()
        {
            BootIntoMainScene();
            GameplayContextView view = UnityEngine.Object.FindObjectOfType<GameplayContextView>();
            long cashBefore = ThePlayer.Cash;
            Assert.Equal(ThePlayer.Bombs, BombsBalance());

            // TapSpin returns the segment the server picked, or null when no spin was made.
            WheelSegmentEconomy first = TapSpin();
            Click(view.BetControlsView, "increaseButton");
            // Ten frames let the raised bet take effect before the next spin.
            Engine.RunFrames(10);
            WheelSegmentEconomy second = TapSpin();

            Assert.Equal(WheelEconomyType.CashBomb, first.EconomyType);
            Assert.Equal(WheelEconomyType.Cash, second.EconomyType);
            Assert.Equal(11, ThePlayer.Bombs);
            Assert.Equal(ThePlayer.Bombs, BombsBalance());
            // From the 50 spins at boot: the spin at bet one costs 1 and the spin at the raised
            // bet costs 2, so 50 - 1 - 2 = 47.
            Assert.Equal(47, ThePlayer.Spins);
            Assert.Equal(cashBefore + first.Parameter1 + second.Parameter1, ThePlayer.Cash);
            // The cash slot pays twice its value because the bet was raised to two.
            Assert.Equal(2 * 30000, second.Parameter1);
            // Labels update over frames after the spin, so this waits up to 60 frames for both.
            Assert.True(Engine.RunUntil(() => SpinBarText == "47/50" && CashText == ThePlayer.Cash.ToString("N0"), 60));
        }

        [Fact]
        public void ASpinWithTooFewSpinsOpensTheOutOfSpinsPopup()
        {
            BootIntoMainScene();
            GameObject popup = GUIManager.Instance.transform.Find("outOfSpinsPopup").gameObject;
            Assert.False(popup.activeSelf);
            // With one spin left, the first tap spends it and leaves zero.
            ThePlayer.Spins = 1;
            TapSpin();
            int requests = Server.RequestCount;

            // With no spins, no spin is made: TapSpin returns null, no request reaches the server
            // and the popup opens on the client.
            Assert.Null(TapSpin());

            Assert.True(popup.activeSelf);
            Assert.Equal(requests, Server.RequestCount);
            Assert.Equal(0, ThePlayer.Spins);
        }

        [Fact]
        public void TheChallengeCounterAndTheSpinEndAnalyticsFollowTheSpins()
        {
            Server.CompetitionType = "Challenge";
            // The second player's spin draws reach the golden slot before an attack slot.
            Server.AddPlayer();
            BootIntoMainScene();
            Button counter = GameObject.Find("ChallengeCounter").transform.Find("button").GetComponent<Button>();
            TextMeshProUGUI score = counter.transform.parent.Find("scoreText").GetComponent<TextMeshProUGUI>();
            // The bet is raised so the Spin_End line checked below carries multiplier=2 and
            // spins_cost=2.
            Click(UnityEngine.Object.FindObjectOfType<GameplayContextView>().BetControlsView, "increaseButton");
            Engine.RunFrames(10);
            var log = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(log);
            try
            {
                Click(SpinButton.transform.parent, "spinButton");
                // The counter's button is off while the spin runs and turns back on once it ends.
                Assert.False(counter.interactable);
                Assert.True(Engine.RunUntil(() => counter.interactable, 300));
            }
            finally
            {
                Console.SetOut(stdout);
            }

            Assert.Contains("Spin_End {multiplier=2, spins_cost=2", log.ToString());
            Assert.Equal("0", score.text);

            // The body is empty because TapSpin does the spinning; the loop stops on the first
            // golden segment.
            while (TapSpin().EconomyType != WheelEconomyType.Golden)
            {
            }
            // The golden segment adds 10 competition points, shown on the counter after up to 60
            // frames.
            Assert.True(Engine.RunUntil(() => score.text == "10", 60));
            Assert.Equal(10, ThePlayer.CompetitionPoints);
        }

        [Fact]
        public void EveryFifthSpinsCardOpensAsAPack()
        {
            BootIntoMainScene();

            // After five spins, one collection card is granted and the pack-opening view must
            // appear.
            for (int spin = 0; spin < 5; spin++)
            {
                TapSpin();
            }

            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<PirateKings.Collections.Views.CollectionPackOpeningView>() != null, 600));
            Assert.Equal(1, ThePlayer.CollectionCardsGranted);
        }

        private static void HoldTheSpinButton()
        {
            // Holding for 50 frames, rather than tapping, is what starts auto spin.
            Engine.Press(SpinButton);
            Engine.RunFrames(50);
            Engine.Release(SpinButton);
        }

        [Fact]
        public void AutoSpinHeldFromTheWheelSpinsWithTheFastSpinIndicatorUntilATapStopsIt()
        {
            BootIntoMainScene();
            IAutoSpinController autoSpin = MideRel.JellyServiceLocator.AutoSpinController;
            FastSpinIndicatorEffect indicator = UnityEngine.Object.FindObjectOfType<FastSpinIndicatorEffect>();

            HoldTheSpinButton();

            Assert.True(autoSpin.IsAutoSpinRunning);
            Assert.True(indicator.IsVisible);
            // Waits for at least three spins spent from the 50 given at boot.
            Assert.True(Engine.RunUntil(() => ThePlayer.Spins <= 47, 300));
            // A tap on the spin button while auto spin runs stops it at once.
            Click(SpinButton.transform.parent, "spinButton");
            Assert.False(autoSpin.IsAutoSpinRunning);
            Assert.True(Engine.RunUntil(() => !indicator.IsVisible, 60));
            // Sixty frames let a spin already under way finish; the next sixty must spend nothing.
            Engine.RunFrames(60);
            int spinsAfterStop = ThePlayer.Spins;
            Engine.RunFrames(60);
            Assert.Equal(spinsAfterStop, ThePlayer.Spins);
        }

        [Fact]
        public void AHoldBelowTheAutoSpinIslandOpensTheLockedPopupAndOnItTheTutorialShowsOnceBeforeAutoSpin()
        {
            // Set before the boot so the auto spin tutorial popup is in play for this player.
            Server.AutoSpinTutorialPopup = true;
            BootIntoMainScene();
            // Island level 1 is below the level that unlocks auto spin; the restart brings the new
            // level to the client.
            ThePlayer.IslandLevel = 1;
            StartTheGame();
            Assert.True(Engine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main", 600));
            int spins = ThePlayer.Spins;

            HoldTheSpinButton();
            Transform popup = UnityEngine.Object.FindObjectOfType<PopupManagerView>().transform.Find("AutoSpinTutorial");
            Assert.True(popup.gameObject.activeSelf);
            Assert.True(popup.Find("lockedContainer").gameObject.activeSelf);
            Assert.Equal("Reach island 2 to unlock auto spin!", popup.Find("unlockMessageText").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("1500", popup.Find("ignitionTimeText").GetComponent<TextMeshProUGUI>().text);
            Engine.RunFrames(60);
            // The hold on the locked level spends no spin.
            Assert.Equal(spins, ThePlayer.Spins);

            // At island level 3 auto spin is unlocked. The tutorial shows first, and auto spin
            // starts only once the tutorial is closed.
            ThePlayer.IslandLevel = 3;
            StartTheGame();
            Assert.True(Engine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main", 600));
            IAutoSpinController autoSpin = MideRel.JellyServiceLocator.AutoSpinController;
            HoldTheSpinButton();
            popup = UnityEngine.Object.FindObjectOfType<PopupManagerView>().transform.Find("AutoSpinTutorial");
            Assert.True(popup.gameObject.activeSelf);
            Assert.False(popup.Find("lockedContainer").gameObject.activeSelf);
            Assert.False(autoSpin.IsAutoSpinRunning);
            Click(popup, "closeButton");
            Assert.True(autoSpin.IsAutoSpinRunning);
            Assert.False(popup.gameObject.activeSelf);

            // A tap stops auto spin; the second hold starts it again without showing the tutorial.
            Click(SpinButton.transform.parent, "spinButton");
            HoldTheSpinButton();
            Assert.True(autoSpin.IsAutoSpinRunning);
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void AutoSpinStopsAndOpensTheOutOfSpinsPopupWhenTheSpinsRunOut()
        {
            BootIntoMainScene();
            // With only three spins, auto spin runs out, stops by itself and opens the
            // out-of-spins popup.
            ThePlayer.Spins = 3;

            HoldTheSpinButton();

            Assert.True(Engine.RunUntil(() => !MideRel.JellyServiceLocator.AutoSpinController.IsAutoSpinRunning, 600));
            Assert.Equal(0, ThePlayer.Spins);
            Assert.True(GUIManager.Instance.transform.Find("outOfSpinsPopup").gameObject.activeSelf);
        }
    }
}
