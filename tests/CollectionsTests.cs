using System.Linq;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using PirateKings.Assets.Scripts.Framework.Mediators;
using PirateKings.Collections;
using PirateKings.Collections.Views;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes.PirateQuests;
using PirateKings.Framework.Views;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Framework.Views.Gifting;
using PirateKings.Game.Gameplay;
using PirateKingsConfigurationEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CollectionsTests : GameTestBase
    {
        /// <summary>
        /// Set by BootIntoCollections, and set again after a restart. Collections reads through it
        /// on every call, so using Collections before a boot throws. After StartTheGame it must be
        /// reassigned to the new scene's context.
        /// </summary>
        private BaseMvcsContext _gameplay;

        private ICollectionsService Collections
        {
            get { return _gameplay.GetInstance<ICollectionsService>(); }
        }

        /// <summary>
        /// Casts the enum to int and uses it as the build index, so each enum value must match that
        /// scene's position in the build settings.
        /// </summary>
        private static bool SceneLoaded(PirateKingsSceneManager.Scene scene)
        {
            return SceneManager.GetSceneByBuildIndex((int)scene).isLoaded;
        }

        /// <summary>
        /// Transform.Find returns null for a missing child, so this throws a NullReferenceException
        /// instead of giving false when there is no PopupManagerView or no loader child.
        /// </summary>
        private static bool LoaderShown
        {
            get { return Object.FindObjectOfType<PopupManagerView>().transform.Find("loader").gameObject.activeSelf; }
        }

        private static Transform Album
        {
            get { return Object.FindObjectOfType<AlbumViewManager>().transform; }
        }

        /// <summary>
        /// Enumerating a Transform yields only its direct children, in order. Inactive ones are
        /// dropped, so counts such as 3 set icons or 4 thumbnails are counts of visible entries.
        /// </summary>
        private static Transform[] Shown(Transform container)
        {
            return container.Cast<Transform>().Where(child => child.gameObject.activeSelf).ToArray();
        }

        /// <summary>
        /// Boots; the player's collections tutorial is done (or not), as the server's lite data tells the game.
        /// </summary>
        private void BootIntoCollections(bool tutorialCompleted)
        {
            // The tutorial flag is written on the server's player only after the service has
            // initialized. The refresh that follows is what brings that flag to the client.
            BootIntoMainScene();
            _gameplay = (BaseMvcsContext)Object.FindObjectOfType<GameplayContextView>().context;
            Assert.True(Engine.RunUntil(() => Collections.IsInitialized, 300));
            ThePlayer.CollectionsTutorialCompleted = tutorialCompleted;
            RefreshLiteData();
        }

        /// <summary>
        /// The game asks the server for the lite data again, which also brings the player's island level.
        /// </summary>
        private void RefreshLiteData()
        {
            bool refreshed = false;
            // Then runs once the request's promise resolves. The flag lets RunUntil wait for that,
            // and the assert fails the test if it has not happened within the bound.
            Collections.GetAlbumsLiteData().Then(() => refreshed = true);
            Assert.True(Engine.RunUntil(() => refreshed, 300));
        }

        private void ClickNavButton()
        {
            Click(GameObject.Find("CollectionsNavButton").transform, "button");
        }

        private static bool AlbumShown
        {
            // Checks for the AlbumViewManager first because the Album property throws before the
            // collections scene has loaded. The loader must also be hidden, so this holds only
            // once loading has finished.
            get { return Object.FindObjectOfType<AlbumViewManager>() != null && Album.Find("indexPage").gameObject.activeSelf && !LoaderShown; }
        }

        private void OpenAlbum()
        {
            ClickNavButton();
            Assert.True(Engine.RunUntil(() => AlbumShown, 600));
        }

        [Fact]
        public void TheNavButtonOpensTheAlbumOnItsIndexPageWithTheServersSets()
        {
            BootIntoCollections(true);

            OpenAlbum();

            Assert.True(SceneLoaded(PirateKingsSceneManager.Scene.CollectionsView));
            // With no cards granted, all three of the server's sets show, and the first reads 0 of
            // 4 owned. The album being viewed is the server's first album id.
            Assert.Equal(3, Shown(Album.Find("cardSetIconsContainer")).Length);
            Assert.Equal("0/4", Shown(Album.Find("cardSetIconsContainer"))[0].Find("progressText").GetComponent<Text>().text);
            Assert.Equal("album-1", Collections.CurrentlyViewedAlbumId);
        }

        [Fact]
        public void TheAlbumClosesBackToTheMainScene()
        {
            BootIntoCollections(true);
            OpenAlbum();

            Click(Album, "closeButton");

            Assert.True(Engine.RunUntil(() => !SceneLoaded(PirateKingsSceneManager.Scene.CollectionsView), 300));
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.False(LoaderShown);
        }

        [Fact]
        public void ASetIconOpensTheSetsPageWithItsCardsOwnedOrNot()
        {
            BootIntoCollections(true);
            // A pack of three cards is won before the album opens. The first set then reads 3/4.
            // Of its four thumbnails, the fourth is unowned, and its texture must be a card back
            // that differs from the owned first card's art.
            Server.GrantCollectionsPack(ThePlayer, 3, "Won");
            OpenAlbum();

            Click(Shown(Album.Find("cardSetIconsContainer"))[0], "button");

            Assert.True(Engine.RunUntil(() => Album.Find("cardSetPage").gameObject.activeSelf, 300));
            Assert.False(Album.Find("indexPage").gameObject.activeSelf);
            Assert.Equal("3/4", Album.Find("cardSetProgressText").GetComponent<Text>().text);
            Transform[] cards = Shown(Album.Find("cardThumbnailsContainer"));
            Assert.Equal(4, cards.Length);
            Texture cardBack = cards[3].Find("thumbnail").GetComponent<RawImage>().texture;
            Assert.NotNull(cardBack);
            Assert.NotSame(cardBack, cards[0].Find("thumbnail").GetComponent<RawImage>().texture);
        }

        [Fact]
        public void AnOwnedCardOpensItsPageAndClosesBackToTheSet()
        {
            BootIntoCollections(true);
            // One granted card means the first thumbnail of the first set is owned. Since it has
            // not been seen yet, its page shows the new badge.
            Server.GrantCollectionsPack(ThePlayer, 1, "Won");
            OpenAlbum();
            Click(Shown(Album.Find("cardSetIconsContainer"))[0], "button");
            Assert.True(Engine.RunUntil(() => Album.Find("cardSetPage").gameObject.activeSelf, 300));

            Click(Shown(Album.Find("cardThumbnailsContainer"))[0], "button");

            Transform cardPage = Album.Find("cardPage");
            Assert.True(Engine.RunUntil(() => cardPage.gameObject.activeSelf && !LoaderShown, 300));
            Assert.NotNull(cardPage.Find("cardImage").GetComponent<RawImage>().texture);
            Assert.NotNull(cardPage.Find("cardSetIcon").GetComponent<RawImage>().texture);
            Assert.True(cardPage.Find("newBadge").gameObject.activeSelf);
            // The close is checked without any wait. The card page must hide in the same frame as
            // the click and leave the set page active beneath it.
            Click(cardPage, "closeButton");
            Assert.False(cardPage.gameObject.activeSelf);
            Assert.True(Album.Find("cardSetPage").gameObject.activeSelf);
        }

        /// <summary>
        /// The server completes the player's quest of that type; the player claims it on its quest item.
        /// </summary>
        private void ClaimQuest(PirateQuestType type)
        {
            // Quest.Type holds the enum name as a string. Single throws unless the server's player
            // has exactly one quest of that type, and the QuestItemView lookup below follows the
            // same rule.
            Quest quest = ThePlayer.Quests.Single(q => q.Type == type.ToString());
            // Progress equal to the goal makes the quest claimable. The refresh carries this to
            // the client, which then shows the claim button this helper waits for.
            quest.QuestProgress = quest.QuestGoal;
            RefreshLiteData();
            Transform item = Object.FindObjectsOfType<QuestItemView>().Single(view => view.QuestType == type).transform;
            Assert.True(Engine.RunUntil(() => item.Find("claimButton").gameObject.activeSelf, 300));
            Click(item, "claimButton");
        }

        private static Transform PackView
        {
            get { return Object.FindObjectOfType<CollectionPackOpeningView>().transform; }
        }

        private static Transform RewardsView
        {
            get { return Object.FindObjectOfType<CollectionsRewardsManager>().transform; }
        }

        private static void ShowPack(int cards)
        {
            // The pack display must be up, with its pack image shown and no loader, before the
            // first click. Each card click must reveal a card image at once, and one more click
            // after the last card ends the pack. So ShowPack(2) clicks continue three times.
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CollectionPackOpeningView>() != null && PackView.Find("packImage").gameObject.activeSelf && !LoaderShown, 600));
            for (int card = 0; card < cards; card++)
            {
                Click(PackView, "continueButton");
                Assert.True(PackView.Find("cardImage").gameObject.activeSelf);
            }
            Click(PackView, "continueButton");
        }

        [Fact]
        public void PacksWonByQuestClaimsOpenOneByOneAndTheSetTheyCompleteShowsItsPrizeToClaim()
        {
            BootIntoCollections(true);

            // The Killer claim yields a two-card pack. Its amount text is read after the last
            // continue, while the pack view still exists.
            ClaimQuest(PirateQuestType.Killer);
            ShowPack(2);
            Assert.Equal("x1", PackView.Find("cardAmountText").GetComponent<Text>().text);
            // Waiting for the pack scene to unload before the next claim keeps the two packs
            // apart, so they open one after the other.
            Assert.True(Engine.RunUntil(() => !SceneLoaded(PirateKingsSceneManager.Scene.CollectionsPackDisplay), 300));
            // The Robber pack's two cards bring the first set to four of four. That completion
            // brings up the rewards panel with its +10 prize.
            ClaimQuest(PirateQuestType.Robber);
            ShowPack(2);
            Assert.True(Engine.RunUntil(() => RewardsView.Find("rewardPanel").gameObject.activeSelf, 300));
            Assert.Equal("+10", RewardsView.Find("rewardText").GetComponent<Text>().text);
            Click(RewardsView, "claimButton");
            Assert.True(Engine.RunUntil(() => !SceneLoaded(PirateKingsSceneManager.Scene.CollectionsPackDisplay), 300));

            // The prize claim is recorded on the server as set-1's state. The nav badge then
            // counts all four new cards, and no pack is left unclaimed.
            Assert.Equal("GiftIssued", ThePlayer.CollectionPrizeStates["set-1"]);
            Transform navButton = GameObject.Find("CollectionsNavButton").transform;
            Assert.Equal("4", navButton.Find("newCardsText").GetComponent<Text>().text);
            Assert.Empty(Collections.GetUnclaimedPacks());
        }

        [Fact]
        public void TheFirstEntranceRunsTheTutorialFromIntroPopupToGuidedAlbum()
        {
            // With the tutorial not done, the nav button shows the intro popup rather than the
            // album. The popup's background sprite must already be loaded.
            BootIntoCollections(false);

            ClickNavButton();
            Transform popup = Object.FindObjectOfType<PopupManagerView>().transform.Find("CollectionTutorialIntro");
            Assert.True(Engine.RunUntil(() => popup.gameObject.activeSelf, 600));
            Assert.NotNull(popup.Find("background").GetComponent<Image>().sprite);
            // The popup's button opens a three-card pack. After that pack, the album opens and the
            // server holds exactly those three cards.
            Click(popup, "button");
            ShowPack(3);
            Assert.True(Engine.RunUntil(() => AlbumShown, 600));
            Assert.Equal(3, ThePlayer.CollectionCards.Count);

            // The tutorial overlay has its own set icons. Clicking the first must mark the
            // tutorial done both on the server and in LoginResponseContainer, and then the set
            // page opens.
            Transform tutorial = Object.FindObjectOfType<AlbumPageTutorialViewManager>().transform;
            Transform[] guidedSets = Shown(tutorial.Find("cardSetIconsContainer"));
            Assert.Equal(3, guidedSets.Length);
            Click(guidedSets[0], "button");

            Assert.True(Engine.RunUntil(() => ThePlayer.CollectionsTutorialCompleted && LoginResponseContainer.IsCollectionsTutorialCompleted, 300));
            Assert.True(Engine.RunUntil(() => Album.Find("cardSetPage").gameObject.activeSelf, 300));
        }

        [Fact]
        public void OnTheNextStartTheIntroPopupShowsItsArtFromTheFileCache()
        {
            // The first run only gets as far as showing the popup. After StartTheGame the old
            // context is gone, so _gameplay is looked up again and the service is awaited before
            // the nav button is clicked. The second run only asserts that the popup's sprite is
            // not null.
            BootIntoCollections(false);
            ClickNavButton();
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<PopupManagerView>().transform.Find("CollectionTutorialIntro").gameObject.activeSelf, 600));

            StartTheGame();
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Main", 600));
            _gameplay = (BaseMvcsContext)Object.FindObjectOfType<GameplayContextView>().context;
            Assert.True(Engine.RunUntil(() => Collections.IsInitialized, 300));
            ClickNavButton();
            Transform popup = Object.FindObjectOfType<PopupManagerView>().transform.Find("CollectionTutorialIntro");
            Assert.True(Engine.RunUntil(() => popup.gameObject.activeSelf, 600));
            Assert.NotNull(popup.Find("background").GetComponent<Image>().sprite);
        }

        [Fact]
        public void AClaimedCardsGiftOpensItsPack()
        {
            BootIntoCollections(true);
            // A freshly added player sends a Cards gift with amount 2, and its Source is set to
            // Collections. Claiming it opens a two-card pack, and the player ends with exactly two
            // cards.
            JObject gift = Server.NewGift(Server.AddPlayer(), "Cards", 2);
            gift["Source"] = "Collections";
            ThePlayer.Gifts.Add(gift);

            GiftingIndicatorView indicator = null;
            // Unity names instantiated copies with a "(Clone)" suffix, so this picks a spawned
            // view and skips any template in the scene. The assignment inside the predicate keeps
            // the found view for the click.
            Assert.True(Engine.RunUntil(() => (indicator = Object.FindObjectsOfType<GiftingIndicatorView>().FirstOrDefault(view => view.name.EndsWith("(Clone)"))) != null, 600));
            Click(indicator, "button");
            GiftForClaimView row = null;
            Assert.True(Engine.RunUntil(() => (row = Object.FindObjectsOfType<GiftForClaimView>().FirstOrDefault(view => view.name.EndsWith("(Clone)"))) != null, 600));
            Click(row, "claimButton");

            ShowPack(2);
            Assert.Equal(2, ThePlayer.CollectionCards.Count);
        }

        [Fact]
        public void BelowTheMinimumIslandLevelTheNavButtonOpensNothing()
        {
            BootIntoCollections(true);
            // Level 2 is set on the server and carried to the client by the refresh. After that,
            // the nav button shows no loader, and sixty frames later the collections scene is
            // still not loaded.
            ThePlayer.IslandLevel = 2;
            RefreshLiteData();

            ClickNavButton();
            Assert.False(LoaderShown);
            Engine.RunFrames(60);

            Assert.False(SceneLoaded(PirateKingsSceneManager.Scene.CollectionsView));
        }

        [Fact]
        public void AnAlbumWhoseArtFailsToDownloadClosesBackToTheMainScene()
        {
            BootIntoCollections(true);
            // The bundles address points at port 1 on the loopback address so the art download
            // fails. The album scene still loads, then unloads by itself, and the loader is left
            // hidden.
            PirateKingsClientMasterConfiguration.Instance.CollectionsBundlesAddress = "http://127.0.0.1:1/bundles";

            ClickNavButton();

            Assert.True(Engine.RunUntil(() => SceneLoaded(PirateKingsSceneManager.Scene.CollectionsView), 600));
            Assert.True(Engine.RunUntil(() => !SceneLoaded(PirateKingsSceneManager.Scene.CollectionsView), 600));
            Assert.False(LoaderShown);
        }

        [Fact]
        public void APackWhoseArtFailsToDownloadStillShowsItsPrize()
        {
            BootIntoCollections(true);
            PirateKingsClientMasterConfiguration.Instance.CollectionsBundlesAddress = "http://127.0.0.1:1/bundles";

            // The Killer pack cannot show its art. Even so, it must be used up and its scene
            // closed without any clicks before the second claim.
            ClaimQuest(PirateQuestType.Killer);
            Assert.True(Engine.RunUntil(() => Collections.GetUnclaimedPacks().Count == 0 && !SceneLoaded(PirateKingsSceneManager.Scene.CollectionsPackDisplay), 600));
            ClaimQuest(PirateQuestType.Robber);

            // The Robber pack completes the set. The rewards panel with its +10 prize still shows
            // and can be claimed, although no card art loaded.
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CollectionsRewardsManager>() != null && RewardsView.Find("rewardPanel").gameObject.activeSelf, 600));
            Assert.Equal("+10", RewardsView.Find("rewardText").GetComponent<Text>().text);
            Click(RewardsView, "claimButton");
            Assert.True(Engine.RunUntil(() => !SceneLoaded(PirateKingsSceneManager.Scene.CollectionsPackDisplay), 300));
        }
    }
}
