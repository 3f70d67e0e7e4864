using System.Linq;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.MiniGames;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MiniGameTests : GameTestBase
    {
        private BaseMvcsContext _launcher;

        private IMiniGameManager BootIntoLauncher()
        {
            BootIntoMainScene();
            _launcher = (BaseMvcsContext)Object.FindObjectOfType<MiniGameLauncherContextView>().context;
            return _launcher.GetInstance<IMiniGameManager>();
        }

        /// <summary>
        /// Plays the pick-until-fail board that is loading: start, the eggs in order, then the claim
        /// once the end popup shows the cash won.
        /// </summary>
        private void PickEggsAndClaim(int eggs, string wonCash)
        {
            Transform fx = Object.FindObjectOfType<MiniGameLauncherContextView>().transform.Find("miniGameFxManager");
            Assert.True(Engine.RunUntil(() => GameObject.Find("Board") != null, 1200));
            Click(fx, "startMiniGamePopupView/button");
            Transform board = GameObject.Find("Board").transform;
            for (int egg = 0; egg < eggs; egg++)
            {
                Engine.RunFrames(5);
                Click(board, "Egg" + egg + "/itemButton");
            }

            Transform endPopup = fx.Find("endMiniGamePopupView");
            Assert.True(Engine.RunUntil(() => endPopup.Find("wonCashLabel").GetComponent<TextMeshProUGUI>().text == wonCash, 300));
            Click(endPopup, "claimButton");
        }

        [Fact]
        public void PickUntilFailPaysTheCashPickedBeforeTheFailAndEnds()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            long cashBefore = ThePlayer.Cash;
            int ended = 0;
            _launcher.GetInstance<EndMiniGamePickUntilFailSignal>().AddListener(() => ended++);
            var data = new MiniGamePickUntilFailData
            {
                Picks = new[] { new MiniGamePickUntilFailClickResultData(1000, false), new MiniGamePickUntilFailClickResultData(2500, false), new MiniGamePickUntilFailClickResultData(0, true) }
            };

            miniGames.StartMiniGame(new StartPickUntilFailRequest(data));
            PickEggsAndClaim(3, "3,500");
            Assert.True(Engine.RunUntil(() => ended == 1, 300));

            Assert.Equal(cashBefore + 3500, ThePlayer.Cash);
            Assert.False(miniGames.IsMiniGameRunning);
            Assert.Null(GameObject.Find("Board"));
        }

        [Fact]
        public void ThreeChestsShowTheServersPrizeCreditedAndEndOnClaim()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            long cashBefore = ThePlayer.Cash;
            int ended = 0;
            _launcher.GetInstance<EndMiniGameAfterPurchase3ChestsSignal>().AddListener(() => ended++);

            miniGames.StartMiniGame(new StartMGAP3ChestsRequest());
            Assert.True(Engine.RunUntil(() => GameObject.Find("Chests") != null, 120));
            Transform chests = GameObject.Find("Chests").transform;
            Engine.Tap(chests.Find("Chest1").gameObject);
            TextMeshProUGUI prize = chests.Find("claimScreen/prizeAmountLabel").GetComponent<TextMeshProUGUI>();
            Assert.True(Engine.RunUntil(() => !string.IsNullOrEmpty(prize.text), 300));
            Assert.Equal((ThePlayer.Cash - cashBefore).ToString("n0"), prize.text);

            Click(chests, "claimButton");
            Assert.True(Engine.RunUntil(() => ended == 1, 300));

            Assert.True(ThePlayer.Cash > cashBefore);
            Assert.False(miniGames.IsMiniGameRunning);
            Assert.Null(GameObject.Find("Chests"));
        }

        [Fact]
        public void AChestPickWhoseCallFailsOnEveryTryRevealsAndCreditsNothing()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            long cashBefore = ThePlayer.Cash;
            miniGames.StartMiniGame(new StartMGAP3ChestsRequest());
            Assert.True(Engine.RunUntil(() => GameObject.Find("Chests") != null, 120));
            Server.Refuse = true;
            int requestsBefore = Server.RequestCount;

            Engine.Tap(GameObject.Find("Chest0"));

            Assert.True(Engine.RunUntil(() => Server.RequestCount == requestsBefore + 11, 200000));
            Engine.RunFrames(30);
            Transform chests = GameObject.Find("Chests").transform;
            Assert.True(string.IsNullOrEmpty(chests.Find("claimScreen/prizeAmountLabel").GetComponent<TextMeshProUGUI>().text));
            Assert.Equal(cashBefore, ThePlayer.Cash);
            Assert.True(miniGames.IsMiniGameRunning);
        }

        [Fact]
        public void AQueuedThreeChestsScreenActionStartsTheGameAndIsDoneWhenItEnds()
        {
            IMiniGameManager miniGames = BootIntoLauncher();
            var queue = _launcher.GetInstance<PirateKings.Framework.Services.IWheelScreenActionsQueue>();

            queue.QueueAction(ScreenActionType.GiftAfterPurchase3Chests);
            queue.Trigger();
            Assert.True(Engine.RunUntil(() => GameObject.Find("Chests") != null, 120));
            Assert.True(miniGames.IsMiniGameRunning);

            Transform chests = GameObject.Find("Chests").transform;
            Engine.Tap(chests.Find("Chest1").gameObject);
            TextMeshProUGUI prize = chests.Find("claimScreen/prizeAmountLabel").GetComponent<TextMeshProUGUI>();
            Assert.True(Engine.RunUntil(() => !string.IsNullOrEmpty(prize.text), 300));
            Click(chests, "claimButton");

            Assert.True(Engine.RunUntil(() => !miniGames.IsMiniGameRunning && queue.ActionsCount == 0, 300));
            Assert.True(queue.IsActionOnceDone(ScreenActionType.GiftAfterPurchase3Chests));
        }

        [Fact]
        public void APickUntilFailLeftUnfinishedIsPlayedOnTheNextStartAndThenTheWheelScreensActionsRun()
        {
            BootIntoMainScene();
            Player player = ThePlayer;
            player.PendingMiniGames["MgpufData"] = new JObject
            {
                ["Picks"] = new JArray { new JObject { ["Result"] = 4000, ["IsFail"] = false }, new JObject { ["Result"] = 0, ["IsFail"] = true } }
            };
            long cashBefore = player.Cash;
            StartTheGame();

            Assert.True(Engine.RunUntil(() => GameObject.Find("Board") != null, 1200));
            var queue = ((BaseMvcsContext)Object.FindObjectOfType<MiniGameLauncherContextView>().context).GetInstance<IWheelScreenActionsQueue>();
            queue.QueueAction(ScreenActionType.TutorialEnd);
            PickEggsAndClaim(2, "4,000");

            Assert.True(Engine.RunUntil(() => queue.IsActionOnceDone(ScreenActionType.TutorialEnd), 300));
            Assert.Null(LoginResponseContainer.LoginResponse.MgpufData);
            Assert.Equal(cashBefore + 4000, player.Cash);
            Assert.Empty(player.PendingMiniGames);
        }

        [Fact]
        public void APinataTheLoginHandsBackIsPlayedOnStartAndHandedBackOnce()
        {
            BootIntoMainScene();
            Player player = ThePlayer;
            player.PendingMiniGames["PinataData"] = new JObject
            {
                ["MiniGameId"] = "pinata-1", ["EconomyId"] = 3, ["DurationInSeconds"] = 10, ["Pinatas"] = new JArray
                {
                    new JObject { ["TapRewards"] = new JArray { new JObject { ["Type"] = "Cash", ["TapAmount"] = 2, ["RewardPerTap"] = 1000 } }, ["FinalRewards"] = new JArray() }
                }
            };
            StartTheGame();

            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata.PinataPopupView>() != null, 1200));
            Assert.Equal("pinata-1", LoginResponseContainer.PinataData.MiniGameId);
            Assert.Empty(player.PendingMiniGames);
        }
    }
}
