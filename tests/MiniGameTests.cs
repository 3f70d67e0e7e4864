using System.Linq;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.MGAP_3Chests;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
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
            Transform fx = Object.FindObjectOfType<MiniGameLauncherContextView>().transform.Find("miniGameFxManager");
            Assert.True(Engine.RunUntil(() => GameObject.Find("Board") != null, 120));
            Click(fx, "startMiniGamePopupView/button");
            Transform board = GameObject.Find("Board").transform;
            for (int egg = 0; egg < 3; egg++)
            {
                Engine.RunFrames(5);
                Click(board, "Egg" + egg + "/itemButton");
            }

            Transform endPopup = fx.Find("endMiniGamePopupView");
            Assert.True(Engine.RunUntil(() => endPopup.Find("wonCashLabel").GetComponent<TextMeshProUGUI>().text == "3,500", 300));
            Click(endPopup, "claimButton");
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
            chests.Find("Chest1").gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            TextMeshProUGUI prize = chests.Find("claimScreen/prizeAmountLabel").GetComponent<TextMeshProUGUI>();
            Assert.True(Engine.RunUntil(() => !string.IsNullOrEmpty(prize.text), 300));
            Assert.Equal((ThePlayer.Cash - cashBefore).ToString("n0"), prize.text);

            Click(chests, "claimButton");
            Transform animations = chests.Find("animationsController");
            animations.GetComponent<MGAPChestsAnimationsController>().ConsumeReward();
            animations.Find("chestsAnimator").GetComponent<Animator>().Play("ClaimedReward");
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

            GameObject.Find("Chest0").SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);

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

            queue.QueueAction(PirateKings.Assets.Scripts.Framework.Services.ScreenActionType.GiftAfterPurchase3Chests);
            queue.Trigger();
            Assert.True(Engine.RunUntil(() => GameObject.Find("Chests") != null, 120));
            Assert.True(miniGames.IsMiniGameRunning);

            Transform chests = GameObject.Find("Chests").transform;
            chests.Find("Chest1").gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            TextMeshProUGUI prize = chests.Find("claimScreen/prizeAmountLabel").GetComponent<TextMeshProUGUI>();
            Assert.True(Engine.RunUntil(() => !string.IsNullOrEmpty(prize.text), 300));
            Click(chests, "claimButton");
            Transform animations = chests.Find("animationsController");
            animations.GetComponent<MGAPChestsAnimationsController>().ConsumeReward();
            animations.Find("chestsAnimator").GetComponent<Animator>().Play("ClaimedReward");

            Assert.True(Engine.RunUntil(() => !miniGames.IsMiniGameRunning && queue.ActionsCount == 0, 300));
            Assert.True(queue.IsActionOnceDone(PirateKings.Assets.Scripts.Framework.Services.ScreenActionType.GiftAfterPurchase3Chests));
        }

    }
}
