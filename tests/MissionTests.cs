/*
 * Tests the mission flow through the UI. It covers the countdown on the main scene's indicator,
 * the intro and end popups, the mission card scene and the target scenes the card loads. The
 * constructor gives every mission one hour unless a test overrides it before booting. Tests that
 * read mission data wait for it through BootWithMission, may move CurrentTargetIndex, open the
 * card and then go to a target by its index. Hit is the shared step for strike targets: it clicks
 * an item or bar, then waits until a bomb is spent and the health bars match the HP that remains.
 * RunUntilInRealTime is used where timers follow the wall clock rather than stepped frames.
 */
using System.Linq;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.Managers.Mission_card;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Assets.Scripts.Framework.Views.MissionCard;
using PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Framework.Views.Missions;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MissionTests : GameTestBase
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before each boot; 3600 seconds
        /// makes the indicator start at "00:59:".
        /// </summary>
        public MissionTests()
        {
            Server.MissionDurationInSeconds = 3600;
        }

        private static Transform Indicator
        {
            // Looked up on every access, so it always finds the indicator in the scene currently
            // loaded.
            get { return Object.FindObjectOfType<MissionsIndicatorView>().transform; }
        }

        private static GameObject Popup(PopupNamesType name)
        {
            // Popups are children of the popup manager named after the enum value, found whether
            // active or not.
            return Object.FindObjectOfType<PopupManagerView>().transform.Find(name.ToString()).gameObject;
        }

        private static bool SceneLoaded(string name)
        {
            return SceneManager.GetSceneByName(name).isLoaded;
        }

        /// <summary>
        /// Clicks the indicator and closes the intro popup if it shows; the card is open once its
        /// show has played and the main scene's world is no longer drawn.
        /// </summary>
        private static MissionCardView OpenMissionCard(bool expectIntro)
        {
            // Invokes onClick directly instead of tapping, so layout and raycasts play no part.
            Indicator.Find("button").GetComponent<Button>().onClick.Invoke();
            if (expectIntro)
            {
                GameObject intro = Popup(PopupNamesType.MissionIntro);
                Assert.True(Engine.RunUntil(() => intro.activeSelf, 300));
                intro.transform.Find("button").GetComponent<Button>().onClick.Invoke();
            }

            // Taken before the wait, because the camera object is deactivated once the card is
            // open.
            GameObject world = GameObject.Find("Gameplay").transform.Find("gameWorldCamera").gameObject;
            // All three must hold together: the card scene is loaded, its view exists and the main
            // world has stopped drawing.
            Assert.True(Engine.RunUntil(() => SceneLoaded("MissionCard") && Object.FindObjectOfType<MissionCardView>() != null && !world.activeSelf, 300));
            return Object.FindObjectOfType<MissionCardView>();
        }

        /// <summary>
        /// Runs frames until the condition holds or the seconds pass on the wall clock (timers
        /// run on real time).
        /// </summary>
        private static bool RunUntilInRealTime(System.Func<bool> condition, double seconds)
        {
            // The deadline is fixed once, so the whole wait is bounded by seconds no matter how
            // many steps run.
            System.DateTime end = System.DateTime.UtcNow.AddSeconds(seconds);
            // A condition that already holds returns true without stepping at all.
            while (!condition())
            {
                if (System.DateTime.UtcNow > end)
                {
                    return false;
                }

                Engine.Step();
                // The short sleep lets wall time pass between steps; stepping alone would not
                // advance timers that read the clock.
                System.Threading.Thread.Sleep(10);
            }

            return true;
        }

        private void BootWithMission()
        {
            BootIntoMainScene();
            Assert.True(Engine.RunUntil(() => ThePlayer.Mission != null, 300));
        }

        [Fact]
        public void TheIndicatorCountsTheActiveMissionDown()
        {
            BootIntoMainScene();
            TextMeshProUGUI timer = Indicator.Find("timerText").GetComponent<TextMeshProUGUI>();
            // Right after boot almost a full hour remains, so the text starts with "00:59:".
            Assert.True(Engine.RunUntil(() => timer.text.StartsWith("00:59:"), 300));
            string first = timer.text;

            Assert.True(RunUntilInRealTime(() => timer.text != first, 3));
            // With fixed zero-padded fields, an ordinal comparison orders times, e.g. "00:59:57" <
            // "00:59:58", so a smaller string means the timer counted down.
            Assert.True(string.CompareOrdinal(timer.text, first) < 0);
        }

        [Fact]
        public void ClickingTheIndicatorShowsTheIntroOnceThenOpensTheMissionCard()
        {
            BootIntoMainScene();
            Engine.RunFrames(30);

            MissionCardView card = OpenMissionCard(expectIntro: true);

            // The expected title is the mission name the server hands out.
            Assert.Equal("The Captain's Errand", card.transform.Find("missionCardTitle").GetComponent<TextMeshProUGUI>().text);
            Assert.False(Popup(PopupNamesType.MissionIntro).activeSelf);
        }
    

        /// <summary>
        /// Clicks the card's button of the target at the index; its scene loads.
        /// </summary>
        private static Transform GoToTarget(int index, string scene)
        {
            Transform targets = Object.FindObjectOfType<MissionCardMapController>().transform.Find("targetsRoot");
            // Targets sit under targetsRoot in card order, so index picks the child button of that
            // target.
            targets.GetChild(index).GetComponent<Button>().onClick.Invoke();
            // The target scene's root object has the scene's name, so both the load and the object
            // are awaited before returning.
            Assert.True(Engine.RunUntil(() => SceneLoaded(scene) && GameObject.Find(scene) != null, 600));
            Engine.RunFrames(5);
            return GameObject.Find(scene).transform;
        }

        private static BsTargetItemView Item(Transform scene, int location)
        {
            // Each item sits under Location{n}/itemPivot; Location1 and Location2 hold the two
            // items of the classic target.
            return scene.Find("Location" + location + "/itemPivot").GetComponentInChildren<BsTargetItemView>();
        }

        /// <summary>
        /// Taps the button, then runs frames until the hit has played out: the server took the bomb,
        /// and the health bars show the target's items left, each bar tappable again.
        /// </summary>
        private void Hit(Transform scene, int target, Component tapped)
        {
            // The bomb count is taken before the click, so the wait can tell when the server has
            // taken one.
            int bombs = ThePlayer.Bombs;
            Click(tapped, "button");
            Assert.True(Engine.RunUntil(() =>
            {
                BsTargetHealthBarView[] bars = Bars(scene);
                // HP fractions of the items still alive, sorted; items at 50/100 and 100/100 give
                // [0.5, 1.0].
                float[] left = ThePlayer.Mission.Targets[target].Items.Where(item => item.CurrentHp > 0).Select(item => (float)item.CurrentHp / item.MaxHp).OrderBy(f => f).ToArray();
                // Bars are sorted by fill and paired with the sorted fractions, so each bar is
                // matched to an item without knowing which bar belongs to which; all fills must
                // agree within 0.01 and every bar must be interactable again.
                return ThePlayer.Bombs < bombs && bars.Length == left.Length && bars.All(bar => bar.transform.Find("button").GetComponent<Button>().interactable)
                    && bars.Select(Fill).OrderBy(f => f).Zip(left, (fill, hp) => System.Math.Abs(fill - hp) < 0.01f).All(same => same);
            }, 300));
        }

        private static BsTargetHealthBarView[] Bars(Transform scene)
        {
            return scene.Find("Target/uiManager/healthBarsRoot").GetComponentsInChildren<BsTargetHealthBarView>();
        }

        private static float Fill(BsTargetHealthBarView bar)
        {
            return bar.transform.Find("fillImage").GetComponent<Image>().fillAmount;
        }

        private static bool PopupShows(Transform scene, string state)
        {
            // Reads the current state of layer 0 of the popup animator, so it is true only while
            // that state plays.
            return scene.Find("Target/popupManager/popupsAnimator").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
        }

        [Fact]
        public void ABombStrikeTargetSendsHitsShowsThemAndEndsBackOnTheCard()
        {
            BootWithMission();
            // Set before the card opens so that target 1 is the one GoToTarget(1, ...) plays.
            ThePlayer.Mission.CurrentTargetIndex = 1;
            OpenMissionCard(expectIntro: true);
            Transform scene = GoToTarget(1, "BombStrikeClassic");
            int bombs = ThePlayer.Bombs;

            // Two hits on each of the two items; each hit takes 50 of 100 HP, so the items go 100
            // to 50 to 0 and four bombs are spent.
            Hit(scene, 1, Item(scene, 1));
            Hit(scene, 1, Item(scene, 1));
            Hit(scene, 1, Item(scene, 2));
            Hit(scene, 1, Item(scene, 2));

            Assert.Equal(bombs - 4, ThePlayer.Bombs);
            Assert.All(ThePlayer.Mission.Targets[1].Items, item => Assert.Equal(0, item.CurrentHp));
            Assert.Equal((bombs - 4).ToString(), scene.Find("Target/uiManager/bombsAmountText").GetComponent<TextMeshProUGUI>().text);
            Assert.Empty(Bars(scene));
            // Clearing every item moves the mission on to the next target.
            Assert.Equal(2, ThePlayer.Mission.CurrentTargetIndex);

            Assert.True(Engine.RunUntil(() => PopupShows(scene, "TargetEndShow"), 300));
            Click(scene, "Target/popupManager/endTargetButton");
            Assert.True(Engine.RunUntil(() => !SceneLoaded("BombStrikeClassic"), 300));
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MissionCardFxManager>().transform.Find("prizesPanel").gameObject.activeSelf, 300));
        }

        [Fact]
        public void WithoutBombsATapOnAnItemShowsTheOutOfBombsMessageAndSendsNoHit()
        {
            BootWithMission();
            ThePlayer.Mission.CurrentTargetIndex = 1;
            // Zero bombs before opening, so the first tap meets an empty stock.
            ThePlayer.Bombs = 0;
            OpenMissionCard(expectIntro: true);
            Transform scene = GoToTarget(1, "BombStrikeClassic");
            GameObject message = scene.Find("Target/uiManager/outOfBombsMessage").gameObject;
            Assert.False(message.activeSelf);

            Click(Item(scene, 1), "button");

            // Checked without stepping frames: the message is shown on the click itself.
            Assert.True(message.activeSelf);
            // Items start at 100 HP, and they stay there because no hit was sent.
            Assert.All(ThePlayer.Mission.Targets[1].Items, item => Assert.Equal(100, item.CurrentHp));
        }

        [Fact]
        public void TheBuildIslandTargetSendsUpgradesShowsThemAndCompletesBackOnTheCard()
        {
            BootWithMission();
            OpenMissionCard(expectIntro: true);
            Transform scene = GoToTarget(0, "BuildIsland");
            long cash = ThePlayer.Cash;
            Assert.False(scene.Find("buildIslandShopView/shopPanel").gameObject.activeSelf);
            Click(scene, "buildIslandShopView/openCloseButton");
            Assert.True(scene.Find("buildIslandShopView/shopPanel").gameObject.activeSelf);

            // Upgrades are bought until the target's Goal is reached, with 60 frames each for the
            // purchase to round-trip.
            for (int upgrade = 0; upgrade < ThePlayer.Mission.Targets[0].Goal; upgrade++)
            {
                // Names ending in "(Clone)" are items built at runtime; the first one found is
                // bought each time.
                System.Array.Find(scene.GetComponentsInChildren<PirateKings.Framework.Views.BuildIsland.BuildIslandShopItemView>(), item => item.name.EndsWith("(Clone)"))
                    .transform.Find("buyButton").GetComponent<Button>().onClick.Invoke();
                Engine.RunFrames(60);
            }

            Assert.True(ThePlayer.Cash < cash);
            Assert.Equal(ThePlayer.Mission.Targets[0].Goal, ThePlayer.Mission.Targets[0].Progress);
            // Reaching the goal makes the scene unload on its own, without a click, and return to
            // the card.
            Assert.True(Engine.RunUntil(() => !SceneLoaded("BuildIsland"), 600));
            Assert.True(Object.FindObjectOfType<MissionCardView>() != null);
        }

        [Fact]
        public void TheBossTargetTakesHitsOnItsPartsAndEndsBackOnTheCard()
        {
            BootWithMission();
            ThePlayer.Mission.CurrentTargetIndex = 2;
            OpenMissionCard(expectIntro: true);
            Transform scene = GoToTarget(2, "BombStrikeBossShip");

            for (int hit = 0; hit < 4; hit++)
            {
                // The bars are looked up again on every hit, so [0] is always the first part that
                // still has HP.
                Hit(scene, 2, Bars(scene)[0]);
            }

            Assert.All(ThePlayer.Mission.Targets[2].Items, part => Assert.Equal(0, part.CurrentHp));
            // The boss is the last target, so clearing it completes the mission.
            Assert.True(ThePlayer.Mission.IsCompleted);
            Assert.True(Engine.RunUntil(() => PopupShows(scene, "MissionEndShow"), 300));
            Click(scene, "Target/popupManager/endMissionButton");
            Assert.True(Engine.RunUntil(() => !SceneLoaded("BombStrikeBossShip"), 300));
            Assert.True(Object.FindObjectOfType<MissionCardView>() != null);
        }

        [Fact]
        public void TheCardsInfoButtonShowsTheIntroAndItsBackButtonReturnsToTheMainSceneWhereTheCardReopensWithoutTheIntro()
        {
            BootIntoMainScene();
            MissionCardView card = OpenMissionCard(expectIntro: true);
            GameObject intro = Popup(PopupNamesType.MissionIntro);

            Click(card, "infoButton");
            Assert.True(Engine.RunUntil(() => intro.activeSelf, 300));
            // Escape closes the intro shown from the info button without leaving the card.
            Engine.PressKey(KeyCode.Escape);
            Assert.True(Engine.RunUntil(() => !intro.activeSelf, 30));

            Click(card, "backButton");
            Assert.True(Engine.RunUntil(() => !SceneLoaded("MissionCard"), 300));
            Assert.True(GameObject.Find("Gameplay").transform.Find("gameWorldCamera").gameObject.activeSelf);

            // The intro shows only on the first opening, so this time the card opens directly.
            OpenMissionCard(expectIntro: false);
            Assert.False(Popup(PopupNamesType.MissionIntro).activeSelf);
        }

        [Fact]
        public void AMissionWhoseTimeEndsShowsTheMissionEndPopup()
        {
            // Set before booting so the mission is created with three seconds left; five real
            // seconds leave room for the indicator to switch.
            Server.MissionDurationInSeconds = 3;
            BootIntoMainScene();
            TextMeshProUGUI timer = Indicator.Find("timerText").GetComponent<TextMeshProUGUI>();
            GameObject timeUp = Indicator.Find("timerEnded").gameObject;
            Assert.True(Engine.RunUntil(() => timer.gameObject.activeSelf && !timeUp.activeSelf, 300));
            Assert.True(RunUntilInRealTime(() => timeUp.activeSelf, 5));

            Indicator.Find("button").GetComponent<Button>().onClick.Invoke();
            Engine.RunFrames(5);

            Assert.True(Popup(PopupNamesType.MissionEnd).activeSelf);
            // An expired mission shows the end popup instead of loading the card.
            Assert.False(SceneLoaded("MissionCard"));
        }

        [Fact]
        public void AMissionExpiredOnTheCardShowsTheMissionEndPopupThere()
        {
            BootWithMission();
            // Setting the end time to now makes the mission already expired when the card opens.
            ThePlayer.Mission.EndsAt = System.DateTime.UtcNow;

            OpenMissionCard(expectIntro: true);

            Assert.True(Popup(PopupNamesType.MissionEnd).activeSelf);
        }

        [Fact]
        public void ASecondHitOnAnotherItemIsSentForThatItem()
        {
            BootWithMission();
            ThePlayer.Mission.CurrentTargetIndex = 1;
            OpenMissionCard(expectIntro: true);
            Transform scene = GoToTarget(1, "BombStrikeClassic");

            Hit(scene, 1, Item(scene, 1));
            Hit(scene, 1, Item(scene, 2));

            // One hit on each item leaves both at half, so two bars read 0.5.
            Assert.Equal(new[] { 50, 50 }, ThePlayer.Mission.Targets[1].Items.Select(item => item.CurrentHp));
            Assert.Equal(2, Bars(scene).Count(bar => System.Math.Abs(Fill(bar) - 0.5f) < 0.01f));
        }
    }
}
