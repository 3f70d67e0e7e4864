using System.Linq;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.Contexts.Views;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MiniGameJobsTests : GameTestBase
    {
        private BaseMvcsContext _launcher;

        private IMiniGameManager BootIntoLauncher()
        {
            BootIntoMainScene();
            _launcher = (BaseMvcsContext)Object.FindObjectOfType<MiniGameLauncherContextView>().context;
            return _launcher.GetInstance<IMiniGameManager>();
        }

        private static string Text(Component parent, string path)
        {
            return parent.transform.Find(path).GetComponent<TextMeshProUGUI>().text;
        }

        private BombsCounterView BombsCounterShowing(string text, string path)
        {
            BombsCounterView counter = null;
            Assert.True(Engine.RunUntil(() => (counter = Object.FindObjectOfType<BombsCounterView>()) != null && Text(counter, path) == text, 600));
            return counter;
        }

        /// <summary>
        /// Clicks the bomb counter and waits until the map's items stand.
        /// </summary>
        private BombStrikeMiniGameContextView StartBombStrikeFromCounter()
        {
            Click(BombsCounterShowing("10", "currentBombsCountText"), "counterButton");
            Assert.True(Engine.RunUntil(() => Item("Tower") != null && Item("Ship") != null, 300));
            return Object.FindObjectOfType<BombStrikeMiniGameContextView>();
        }

        private static DamageableItemMediator Item(string type)
        {
            return Object.FindObjectsOfType<DamageableItemMediator>().FirstOrDefault(item => item.name == type + "(Clone)");
        }

        [Fact]
        public void PinataTapsUntilTimeIsUpShowTheServersRewardsAndEndWithSuccess()
        {
            Server.PinataDurationInSeconds = 2;
            IMiniGameManager miniGames = BootIntoLauncher();
            long cashBefore = ThePlayer.Cash;
            bool? ended = null;
            _launcher.GetInstance<EndMiniGameAfterPurchasePinataSignal>().AddListener(success => ended = success);

            _launcher.GetInstance<InitiateMiniGameAfterPurchasePinataSignal>().Dispatch();
            PinataPopupView popup = null;
            Assert.True(Engine.RunUntil(() => (popup = Object.FindObjectOfType<PinataPopupView>()) != null, 300));
            Click(popup, "readyButton");
            PinataMiniGamePinataView pinata = Object.FindObjectOfType<PinataMiniGamePinataView>();
            Transform ui = Object.FindObjectOfType<PinataMiniGameContextView>().PinataMiniGameUiManager.transform;
            Assert.True(Engine.RunUntil(() => Text(ui, "timerText") == "2", 300));
            for (int tap = 0; tap < 4; tap++)
            {
                Engine.RunFrames(8);
                Engine.Tap(pinata.gameObject);
            }

            Assert.Equal("+3,000", Text(ui, "cashPrizeAmountFx/amountText"));
            Assert.True(Engine.RunUntil(() => Text(ui, "bigCashPrizeAmountFx/amountText") == "+30,000", 30));
            Assert.True(Engine.RunUntil(() => ended != null, 1000000));
            Assert.True(ended);
            Assert.True(ThePlayer.Cash > cashBefore);
            Assert.False(miniGames.IsMiniGameRunning);
            Assert.Null(Object.FindObjectOfType<PinataMiniGameContextView>());
        }

        [Fact]
        public void BombStrikeFromTheCounterDestroysAnItemShowsItsPrizesAndEndsOnBack()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            long cashBefore = ThePlayer.Cash;
            int ended = 0;
            _launcher.GetInstance<EndMiniGameBombStrikeSignal>().AddListener(() => ended++);

            BombStrikeMiniGameContextView game = StartBombStrikeFromCounter();
            DamageableItemMediator tower = Item("Tower");
            for (int bombs = 9; bombs >= 8; bombs--)
            {
                Engine.Tap(tower.gameObject);
                int left = bombs;
                Assert.True(Engine.RunUntil(() => Text(game.BombsIndicator, "standardBombBalance") == left.ToString(), 300));
            }

            Assert.Equal(0, tower.ItemData.CurrentHp);
            Assert.True(tower.transform.Find("destroyedItem").gameObject.activeSelf);
            Assert.Equal(2, Object.FindObjectsOfType<BombStrikePrizeChestView>().Count(chest => chest.name.EndsWith("(Clone)")));
            Assert.Equal(cashBefore + 30000, ThePlayer.Cash);
            Assert.Equal(8, ThePlayer.Bombs);
            Engine.Tap(Object.FindObjectsOfType<BombStrikePrizeChestView>().First(chest => chest.name == "CashChest(Clone)").gameObject);
            Transform bar = game.MiniGameManager.transform.Find("prizeBarView");
            Assert.True(Engine.RunUntil(() => Text(bar, "cashItemView/prizeAmountText") == "30,000", 60));
            Assert.True(Engine.RunUntil(() => Text(bar, "spinsItemView/prizeAmountText") == "2", 200));

            Click(game.MiniGameManager, "backButton");
            Assert.True(Engine.RunUntil(() => ended == 1, 300));
            Assert.False(miniGames.IsMiniGameRunning);
            Assert.Null(Object.FindObjectOfType<BombStrikeMiniGameContextView>());
            Assert.Empty(ThePlayer.BombStrikePrizes);
        }

        [Fact]
        public void WithoutBombsAHitSendsNoRequest()
        {
            BootIntoLauncher();
            BombsCounterShowing("10", "currentBombsCountText");
            ThePlayer.Bombs = 0;
            StartBombStrikeFromCounter();
            int requests = Server.RequestCount;

            Engine.Tap(Item("Tower").gameObject);
            Engine.RunFrames(30);

            Assert.Equal(requests, Server.RequestCount);
            Assert.Equal(100, Item("Tower").ItemData.CurrentHp);
        }

        [Fact]
        public void TheTeaserPlaysAndEnds()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            int ended = 0;
            _launcher.GetInstance<EndTeaseMiniGamePickUntilFailSignal>().AddListener(() => ended++);

            miniGames.PlayMiniGameTeaser(MiniGameNameType.PickUntilFail);

            Assert.True(Engine.RunUntil(() => ended == 1, 120));
            Assert.False(miniGames.IsMiniGameTeaserRunning);
        }

        [Fact]
        public void TheBombCounterIsLockedBelowTheMinimumIslandLevel()
        {
            AgreeToConsent();
            Assert.True(Engine.RunUntil(() => LoginResponseContainer.LoginResponse != null, 600));
            LoginResponseContainer.LoginResponse.Variables.min_bs_island_level = 9;

            BombsCounterView counter = BombsCounterShowing("Unlocks on\nIsland 9", "lockedFeatureText");
            Click(counter, "counterButton");
            Engine.RunFrames(30);

            Assert.Null(Object.FindObjectOfType<BombStrikeMiniGameContextView>());
        }

        [Fact]
        public void TheBombCounterIsUnavailableWhenTheServerRefusesTheBalance()
        {
            AgreeToConsent();
            Assert.True(Engine.RunUntil(() => LoginResponseContainer.LoginResponse != null, 600));
            Server.Refuse = true;

            BombsCounterShowing("Unavailable", "lockedFeatureText");
        }

        [Fact]
        public void ARefusedPrizeClaimStillEndsTheBombStrikeGame()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            int ended = 0;
            _launcher.GetInstance<EndMiniGameBombStrikeSignal>().AddListener(() => ended++);
            BombStrikeMiniGameContextView game = StartBombStrikeFromCounter();

            Server.Refuse = true;
            Click(game.MiniGameManager, "backButton");

            Assert.True(Engine.RunUntil(() => ended == 1, 600));
            Assert.False(miniGames.IsMiniGameRunning);
        }
    }
}
