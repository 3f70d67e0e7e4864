using System.Linq;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.Mediators;
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.PirateQuests;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
using PirateKings.Framework.Signals.Competitions;
using PirateKings.Framework.Signals.Tournaments;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CompetitionTests : GameTestBase
    {
        /// <summary>
        /// The gameplay context, reached through the GameplayContextView in the scene; it resolves
        /// the managers and signals that the tests inspect.
        /// </summary>
        private static BaseMvcsContext Gameplay
        {
            get { return (BaseMvcsContext)Object.FindObjectOfType<GameplayContextView>().context; }
        }

        /// <summary>
        /// The value is read right after Done is registered, so it is non-null only if the promise
        /// has already resolved by then. Until a competition exists it gives null, which is why
        /// callers use ?. or wait for a non-null result.
        /// </summary>
        private static Competition ActiveCompetition
        {
            get
            {
                Competition competition = null;
                Gameplay.GetInstance<ICompetitionManager>().GetActiveCompetition().Done(c => competition = c);
                return competition;
            }
        }

        /// <summary>
        /// Reads the TextMeshPro text of the child at the slash-separated path under parent; a
        /// wrong path makes Find return null and the call throws.
        /// </summary>
        private static string Text(Transform parent, string path)
        {
            return parent.Find(path).GetComponent<TextMeshProUGUI>().text;
        }

        /// <summary>
        /// Popups are children of the PopupManagerView named exactly as the enum member, so
        /// PopupNamesType.Tournament finds the child "Tournament".
        /// </summary>
        private static GameObject Popup(PopupNamesType name)
        {
            return Object.FindObjectOfType<PopupManagerView>().transform.Find(name.ToString()).gameObject;
        }

        /// <summary>
        /// Returns the concrete manager, cast from its interface binding, so tests can read its
        /// transform and IsWinnersWheelActive.
        /// </summary>
        private WinnersWheelViewManager BootWithWinnersWheel()
        {
            BootIntoMainScene();
            var wheel = (WinnersWheelViewManager)Gameplay.GetInstance<IWinnersWheelViewManager>();
            Assert.True(Engine.RunUntil(() => wheel.IsWinnersWheelActive, 300));
            return wheel;
        }

        /// <summary>
        /// Boots into a two-second competition of the type in which the player holds 40 points, and waits until it has
        /// ended here and on the server's clock.
        /// </summary>
        private void BootUntilACompetitionWithPointsHasEnded(string type)
        {
            // Server settings must be made before booting, because the competition is fetched as
            // the game starts.
            Server.CompetitionType = type;
            Server.CompetitionDurationInSeconds = 2;
            BootIntoMainScene();
            // Points are set on the server after boot, while the competition is still running, so
            // the ended competition has a score to give a prize for.
            ThePlayer.CompetitionPoints = 40;
            Assert.True(Engine.RunUntil(() => ActiveCompetition?.State == CompetitionStateType.FinishedNotClaimed, 100000));
            // Engine time advances by a fixed step per frame, far faster than wall time, so the
            // 2.5 seconds of real sleep lets the server's 2-second competition end on its own
            // clock too.
            System.Threading.Thread.Sleep(2500);
        }

        /// <summary>
        /// Single throws unless exactly one quest view of that type is in the scene.
        /// </summary>
        private static Transform Quest(PirateQuestType type)
        {
            return Object.FindObjectsOfType<QuestItemView>().Single(view => view.QuestType == type).transform;
        }

        private Transform OpenRace()
        {
            BootIntoMainScene();
            Assert.True(Engine.RunUntil(() => ActiveCompetition != null, 300));
            // The race opens through the RaceCounter's button, and the race context view only
            // exists once that flow has loaded it.
            Click(GameObject.Find("RaceCounter").transform, "button");
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<RaceCompetitionContextView>() != null, 600));
            // A few more frames run after the context view appears, before its transform is
            // returned for tests to read.
            Engine.RunFrames(5);
            return Object.FindObjectOfType<RaceCompetitionContextView>().transform;
        }

        private static void SpinRace(Transform race)
        {
            Click(race, "betView/spinButton");
        }

        /// <summary>
        /// Plays a pick-until-fail game whose first egg wins the cash and second fails, and claims it.
        /// </summary>
        private static void PlayPickUntilFailWonAndClaim(long cash)
        {
            var launcher = (BaseMvcsContext)Object.FindObjectOfType<MiniGameLauncherContextView>().context;
            // Picks are consumed in order: Egg0 gets the first result (the cash, not a fail) and
            // Egg1 gets the second (0 cash and a fail), which ends the game.
            var data = new MiniGamePickUntilFailData { Picks = new[] { new MiniGamePickUntilFailClickResultData(cash, false), new MiniGamePickUntilFailClickResultData(0, true) } };

            launcher.GetInstance<IMiniGameManager>().StartMiniGame(new StartPickUntilFailRequest(data));
            Transform fx = Object.FindObjectOfType<MiniGameLauncherContextView>().transform.Find("miniGameFxManager");
            // The board only exists once the mini game has started, and the start popup's button
            // is clicked after it appears.
            Assert.True(Engine.RunUntil(() => GameObject.Find("Board") != null, 120));
            Click(fx, "startMiniGamePopupView/button");
            for (int egg = 0; egg < 2; egg++)
            {
                // Frames run before each egg so the board can take the next pick.
                Engine.RunFrames(5);
                Click(GameObject.Find("Board").transform, "Egg" + egg + "/itemButton");
            }
            // For cash 1000 the won label must read "1,000", the N0 form of the amount, before the
            // claim button is pressed.
            Assert.True(Engine.RunUntil(() => Text(fx, "endMiniGamePopupView/wonCashLabel") == cash.ToString("N0"), 300));
            Click(fx, "endMiniGamePopupView/claimButton");
        }

        [Fact]
        public void TheWinnersWheelCampaignShowsItsBarAtLogin()
        {
            WinnersWheelViewManager wheel = BootWithWinnersWheel();

            Assert.True(wheel.transform.Find("root").gameObject.activeSelf);
            // A fresh campaign starts with no tokens out of the 100 the bar needs.
            Assert.Equal("0/100", Text(wheel.transform, "progressText"));
        }

        [Fact]
        public void ASpinsTokensFillTheWinnersWheelBar()
        {
            WinnersWheelViewManager wheel = BootWithWinnersWheel();

            TapSpin();

            // One spin adds 10 tokens, taking the bar from 0/100 to 10/100.
            Assert.True(Engine.RunUntil(() => Text(wheel.transform, "progressText") == "10/100", 300));
        }

        [Fact]
        public void TappingTheWinnersWheelBarShowsItsInfoPopup()
        {
            WinnersWheelViewManager wheel = BootWithWinnersWheel();

            Click(wheel.transform, "progressBarButton");

            Assert.True(Engine.RunUntil(() => Popup(PopupNamesType.WinnersWheelInfo).activeSelf, 300));
            // Opening the info popup leaves the wheel campaign active.
            Assert.True(wheel.IsWinnersWheelActive);
        }

        [Fact]
        public void TheWinnersWheelCampaignRunningOutShowsTheTimeUpPopupAndRemovesTheWheel()
        {
            // A two-second campaign ends during the run; the large frame bound below gives its
            // timer room to expire.
            Server.WinnersWheelCampaignSeconds = 2;
            WinnersWheelViewManager wheel = BootWithWinnersWheel();

            Assert.True(Engine.RunUntil(() => Popup(PopupNamesType.WinnersWheelTimeUp).activeSelf, 100000));
            Assert.True(Engine.RunUntil(() => !wheel.IsWinnersWheelActive, 300));
            Assert.False(wheel.transform.Find("root").gameObject.activeSelf);
        }

        [Fact]
        public void TheRaceCounterOpensTheRaceWithThePlayersCashAndTheEntryScore()
        {
            Transform race = OpenRace();

            Assert.Equal(ThePlayer.Cash.ToString("N0"), Text(race, "infoView/cashText"));
            Assert.True(race.Find("infoView/preRacePanel").gameObject.activeSelf);
            // The entry bet shown is 10,000, which is what each spin costs in the tests below.
            Assert.Equal("10,000", Text(race, "betView/betText"));
        }

        [Fact]
        public void ARaceSpinPaysTheBetAndMovesThePlayerIntoTheRace()
        {
            Transform race = OpenRace();
            long cashBefore = ThePlayer.Cash;
            // Each spin at this bet adds 10 to the score, so 95 becomes 105 while the cash drops
            // by the 10,000 bet.
            ThePlayer.RaceScore = 95;

            SpinRace(race);

            Assert.True(Engine.RunUntil(() => race.Find("infoView/racePanel").gameObject.activeSelf, 600));
            Assert.Equal(105, ThePlayer.RaceScore);
            Assert.Equal(cashBefore - 10000, ThePlayer.Cash);
            // Lane Wave2 holds the player's score once the player is in the race.
            Assert.True(Engine.RunUntil(() => Text(race, "leaderboardView/Wave2/scoreText") == "105", 300));
        }

        [Fact]
        public void AfterAnOvertakeTheLanesShowTheRivalsAroundThePlayer()
        {
            Transform race = OpenRace();
            // Rivals at 300 and 115 sit above the player's 95, so the spins move the player past
            // the 115 rival.
            Server.AddPlayer().RaceScore = 300;
            Server.AddPlayer().RaceScore = 115;
            ThePlayer.RaceScore = 95;
            var bets = ((BaseMvcsContext)race.GetComponent<RaceCompetitionContextView>().context)
                .GetInstance<PirateKings.Assets.Scripts.Framework.Managers.Race.IRaceBetManager>();

            SpinRace(race);
            // The second spin waits until the first has been shown (the leader's 300 in Wave0) and
            // the bet input lock has lifted, or the click would be ignored.
            Assert.True(Engine.RunUntil(() => Text(race, "leaderboardView/Wave0/scoreText") == "300" && !bets.IsInputLockEnabled, 600));
            SpinRace(race);

            // After the second spin the lanes read 300 in Wave1, the player's 125 in Wave2 and the
            // 115 rival in Wave3, with Wave0's row hidden.
            Assert.True(Engine.RunUntil(() => Text(race, "leaderboardView/Wave2/scoreText") == "125" && !bets.IsInputLockEnabled, 600));
            Assert.False(race.Find("leaderboardView/Wave0/playerRow").gameObject.activeSelf);
            Assert.Equal("300", Text(race, "leaderboardView/Wave1/scoreText"));
            Assert.Equal("115", Text(race, "leaderboardView/Wave3/scoreText"));
            Assert.True(race.Find("leaderboardView/Wave3/playerRow").gameObject.activeSelf);
        }

        [Fact]
        public void PassingAMilestoneOpensItsChestWhichIsCollected()
        {
            Transform race = OpenRace();
            // 195 plus the spin's 10 passes a milestone, which opens a chest worth 50,000.
            ThePlayer.RaceScore = 195;
            long cashBefore = ThePlayer.Cash;

            SpinRace(race);

            GameObject chest = race.Find("chestsView/chestPanel").gameObject;
            Assert.True(Engine.RunUntil(() => chest.activeSelf, 600));
            Assert.Contains("50,000", Text(race, "chestsView/rewardsText"));
            Click(race, "chestsView/collectButton");
            Engine.RunFrames(5);
            Assert.False(chest.activeSelf);
            // The net change is the 10,000 bet paid and the 50,000 chest collected; for 100,000
            // before, that gives 140,000.
            Assert.Equal(cashBefore - 10000 + 50000, ThePlayer.Cash);
        }

        [Fact]
        public void ABetRefusedAfterATheftShowsTheTheftPopupAndTakesTheServersCash()
        {
            Transform race = OpenRace();
            Player thief = Server.AddPlayer();
            // The theft leaves the player 5,000 on the server while the race still shows the old
            // cash, so the server refuses the 10,000 bet.
            Server.Steal(thief.SecretKey, ThePlayer.SecretKey, ThePlayer.Cash - 5000);

            SpinRace(race);

            Assert.True(Engine.RunUntil(() => Popup(PopupNamesType.OutOfCashTheft).activeSelf, 600));
            Assert.True(Engine.RunUntil(() => Text(race, "infoView/cashText") == "5,000", 300));
            // A refused bet gives no race points, so the score stays at 0.
            Assert.Equal(0, ThePlayer.RaceScore);
        }

        [Fact]
        public void ABetAboveTheShownCashShowsTheOutOfCashPopupWithoutAServerCall()
        {
            Transform race = OpenRace();
            // The server's cash is zeroed but the manager's shown balance is set to 5,000, so the
            // bet is checked against the shown 5,000.
            ThePlayer.Cash = 0;
            var manager = ((BaseMvcsContext)race.GetComponent<RaceCompetitionContextView>().context)
                .GetInstance<PirateKings.Assets.Scripts.Framework.Managers.Race.IRaceCompetitionManager>();
            manager.SetPlayerCashBalance(5000);

            SpinRace(race);
            Engine.RunFrames(5);

            // The popup is read after five frames with no wait, and the score and shown cash stay
            // as they were.
            Assert.True(race.Find("infoView/outOfCashPopup").gameObject.activeSelf);
            Assert.Equal("5,000", Text(race, "infoView/cashText"));
            Assert.Equal(0, ThePlayer.RaceScore);
        }

        [Fact]
        public void ARefusedBetIsGivenBackWhenTheRaceHasEndedOnTheServer()
        {
            Transform race = OpenRace();
            // Switching the server's competition type after the race has opened makes the race's
            // bet get refused.
            Server.CompetitionType = "Tournament";

            SpinRace(race);

            Assert.True(Engine.RunUntil(() => !race.Find("infoView/outOfCashPopup").gameObject.activeSelf
                && Text(race, "infoView/cashText") == ThePlayer.Cash.ToString("N0"), 300));
            // Thirty more frames show that the shown cash stays at the server's value and does not
            // change back.
            Engine.RunFrames(30);
            Assert.Equal(ThePlayer.Cash.ToString("N0"), Text(race, "infoView/cashText"));
        }

        [Fact]
        public void TheBackButtonLeavesTheRace()
        {
            Transform race = OpenRace();

            Click(race, "infoView/backButton");

            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<RaceCompetitionContextView>() == null, 600));
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AtTheRacesEndTheWinnerCollectsTheGrandPrizeWhichClaimsTheRace()
        {
            // A three-second race ends during the run, and the winner's chest opens with the
            // local-player-won popup.
            Server.CompetitionDurationInSeconds = 3;
            Transform race = OpenRace();
            ThePlayer.RaceScore = 150;
            long cashBefore = ThePlayer.Cash;

            Assert.True(Engine.RunUntil(() => race.Find("chestsView/chestPanel").gameObject.activeSelf, 100000));
            Assert.True(race.Find("infoView/localPlayerWonPopup").gameObject.activeSelf);
            // The sleep lets the server's clock pass the race's end so the collect claims a
            // finished race; it pays 1,000,000 and records race-1.
            System.Threading.Thread.Sleep(3500);
            Click(race, "chestsView/collectButton");

            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<RaceCompetitionContextView>() == null, 600));
            Assert.Equal(cashBefore + 1000000, ThePlayer.Cash);
            Assert.Equal("race-1", ThePlayer.ClaimedCompetitionId);
        }

        [Fact]
        public void TournamentPointsEarnedInAGameAreSyncedThenConsumedWhenItEnds()
        {
            Server.CompetitionType = "Tournament";
            BootIntoMainScene();
            Assert.True(Engine.RunUntil(() => ActiveCompetition != null, 300));
            int skulls = 0;
            // The signal counts skulls reached; one skull is expected after the mini game.
            Gameplay.GetInstance<SkullReachedCounterSignal>().AddListener(() => skulls++);

            PlayPickUntilFailWonAndClaim(1000);

            Assert.True(Engine.RunUntil(() => skulls == 1, 300));
            // Winning the 1,000-cash mini game gives 15 tournament points, and these are synced to
            // the server and marked consumed.
            Assert.Equal(15, ActiveCompetition.CurrentPlayerScore);
            Assert.False(ActiveCompetition.HasUnconsumedPoints);
            Assert.Equal(15, ThePlayer.CompetitionPoints);

            // Points the server reports for another competition leave the active tournament as it is.
            Server.CompetitionType = "Challenge";
            PlayPickUntilFailWonAndClaim(2000);
            CKMClient client = Gameplay.GetInstance<CKMClient>();
            Assert.True(Engine.RunUntil(() => client.LatestPlayerImage.TournamentsData?.FirstOrDefault()?.TournamentId == "challenge-1", 300));
            Assert.Equal(15, ActiveCompetition.CurrentPlayerScore);
            Assert.Equal("leaderboard-tournament-1", ActiveCompetition.LeaderboardId);
        }

        [Fact]
        public void TheChallengeCounterCountsAQuestClaimsPointsAsTheSideMenuClosesAndATapOpensTheChallengePopup()
        {
            Server.CompetitionType = "Challenge";
            BootIntoMainScene();
            Transform counter = GameObject.Find("ChallengeCounter").transform;
            Transform menu = Object.FindObjectOfType<GameplayContextView>().MainMenuController.transform;
            Transform killer = Quest(PirateQuestType.Killer), robber = Quest(PirateQuestType.Robber);
            // The wait starts from a zero counter and the robber quest at 0/3 before the side menu
            // is opened.
            Assert.True(Engine.RunUntil(() => Text(counter, "scoreText") == "0" && Text(robber, "progressText") == "0/3", 600));

            Click(menu, "openButton");
            // Setting the first quest's progress to 3 on the server, then skipping the robber
            // quest, leads to the killer quest's claim button appearing.
            ThePlayer.Quests[0].QuestProgress = 3;
            Click(robber, "skipButton");
            Assert.True(Engine.RunUntil(() => killer.Find("claimButton").gameObject.activeSelf, 600));
            Click(killer, "claimButton");
            Assert.True(Engine.RunUntil(() => ActiveCompetition.HasUnconsumedPoints, 600));
            // Claimed quest points are held unconsumed while the side menu is open, so the counter
            // still reads 0.
            Assert.Equal("0", Text(counter, "scoreText"));
            Click(menu, "closeButton");

            // Closing the menu consumes the points: the counter, the server and the challenge
            // popup all show 20.
            Assert.True(Engine.RunUntil(() => Text(counter, "scoreText") == "20", 300));
            Assert.False(ActiveCompetition.HasUnconsumedPoints);
            Assert.Equal(20, ThePlayer.CompetitionPoints);
            Click(counter, "button");
            GameObject popup = Popup(PopupNamesType.GenericChallenge);
            Assert.True(Engine.RunUntil(() => popup.activeSelf, 300));
            Assert.Equal("20", Text(popup.transform, "scoreText"));
        }

        [Fact]
        public void ARunningTournamentShowsOnTheNavIconWhoseTapOpensTheTournamentPopup()
        {
            Server.CompetitionType = "Tournament";
            BootIntoMainScene();
            Transform icon = GameObject.Find("PromoOrTournamentIcon").transform;

            // During a tournament the icon shows the tournament art and timer in place of the
            // promo icon.
            Assert.True(Engine.RunUntil(() => icon.Find("button").gameObject.activeSelf && !icon.Find("promoIcon").gameObject.activeSelf, 300));
            Assert.True(icon.Find("tournamentIcon").gameObject.activeSelf && icon.Find("tournamentTimer").gameObject.activeSelf);
            Click(icon, "button");

            Assert.True(Engine.RunUntil(() => Popup(PopupNamesType.Tournament).activeSelf, 300));
        }

        [Fact]
        public void AChallengeEndedInTheSessionShowsThePrizeTheServerHoldsWhoseClaimPaysIt()
        {
            BootUntilACompetitionWithPointsHasEnded("Challenge");
            long cashBefore = ThePlayer.Cash;

            Click(GameObject.Find("ChallengeCounter").transform, "button");
            GameObject popup = Popup(PopupNamesType.GenericChallengeResults);
            Assert.True(Engine.RunUntil(() => popup.activeSelf, 300));
            // The results popup offers a claim because the server holds a prize for the 40 points
            // scored.
            Assert.True(popup.transform.Find("claimButton").gameObject.activeSelf);
            Click(popup.transform, "claimButton");

            Assert.True(Engine.RunUntil(() => ThePlayer.ClaimedCompetitionId == "challenge-1", 300));
            // The claim pays the 1,000,000 prize and records challenge-1 as claimed.
            Assert.Equal(cashBefore + 1000000, ThePlayer.Cash);
        }

        [Fact]
        public void WithoutARunningChallengeTheChallengeCounterIsRemoved()
        {
            BootIntoMainScene();

            // With the default competition type, no challenge runs, so the counter leaves the
            // scene.
            Assert.True(Engine.RunUntil(() => GameObject.Find("ChallengeCounter") == null, 300));
        }

        [Fact]
        public void AFinishedTournamentsEndClaimsThePrizeTheServerHolds()
        {
            BootUntilACompetitionWithPointsHasEnded("Tournament");
            long cashBefore = ThePlayer.Cash;

            // The spin both pays the wheel slot's cash (Parameter1) and leads to the ended
            // tournament's prize being claimed.
            PirateKings.WheelSegmentEconomy cashSlot = TapSpin();

            Assert.True(Engine.RunUntil(() => ActiveCompetition?.State == CompetitionStateType.FinishedAndClaimed, 300));
            // For a slot paying 5,000 the cash rises by 5,000 plus the 1,000,000 prize.
            Assert.Equal(cashBefore + cashSlot.Parameter1 + 1000000, ThePlayer.Cash);
            Assert.Equal("tournament-1", ThePlayer.ClaimedCompetitionId);
        }
    }
}
