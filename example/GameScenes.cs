/*
 * Registers the core scenes by id and builds each scene's starting GameObjects in code. Register
 * hands one builder per scene to Scenes.Register and then calls the feature registration methods.
 * BuildMain creates the main managers, then the popups, mini-game launcher and gameplay, and
 * finally the root components. The partial methods let each feature add its scenes and its
 * gameplay views. Builders that wire fields keep their root inactive until done, so components
 * start only after the wiring.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.MGAP_3Chests;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.PopUntilFail;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Framework.Views.MiniGames;
using PirateKings.Game.Gameplay;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

namespace Example
{
    /// <summary>
    /// What the scene files would hold: the GameObjects each scene of the build starts with. The
    /// example and the tests register the scenes through this one class.
    /// </summary>
    public static partial class GameScenes
    {
        /// <summary>
        /// Maps each popup name to one view type, and BuildPopups creates one object per entry,
        /// named after the key. A key listed twice makes this initializer throw when the class is
        /// first used.
        /// </summary>
        private static readonly Dictionary<PopupNamesType, Type> Popups = new Dictionary<PopupNamesType, Type>
        {
            { PopupNamesType.ExitApplication, typeof(ExitApplicationPopupView) },
            { PopupNamesType.Promo, typeof(PirateKings.Framework.Views.Popups.PromoPopupView) },
            { PopupNamesType.AvatarEnterName, typeof(AvatarEnterNamePopupView) },
            { PopupNamesType.NoFreeChestVideo, typeof(NoFreeChestVideoPopupView) },
            { PopupNamesType.IncentiveChestPopup, typeof(FreeChestPopupView) },
            { PopupNamesType.OutOfCashTheft, typeof(OutOfCashTheftPopupView) },
            { PopupNamesType.WatchVideo, typeof(WatchVideoPopupView) },
            { PopupNamesType.SendFourthShield, typeof(SendShieldToFriendView) },
            { PopupNamesType.AutoSpinTutorial, typeof(AutoSpinTutorialPopupView) },
            { PopupNamesType.FacebookDisconnect, typeof(FacebookDisconnectPopupView) },
            { PopupNamesType.InviteMaties, typeof(InviteMatiesPopupView) },
            { PopupNamesType.InsertFriendCode, typeof(InsertFriendCodePopupView) },
            { PopupNamesType.RemoveFriend, typeof(RemoveFriendPopupView) },
            { PopupNamesType.Upsale, typeof(UpsalePopupView) },
            { PopupNamesType.TriggeredPromotion, typeof(TriggeredPromoPopupView) },
            { PopupNamesType.Tournament, typeof(TournamentPopupView) },
            { PopupNamesType.TutorialEnd, typeof(TutorialEndPopupView) },
            { PopupNamesType.NewWheelBetMultiplier, typeof(NewWheelBetMultiplierPopupView) },
            { PopupNamesType.GenericChallenge, typeof(GenericChallengePopupView) },
            { PopupNamesType.GenericChallengeResults, typeof(GenericChallengeResultsPopupView) },
            { PopupNamesType.RaffleChallenge, typeof(RaffleChallengePopupView) },
            { PopupNamesType.MissionEnd, typeof(MissionEndedPopupView) },
            { PopupNamesType.MissionIntro, typeof(PirateKings.Framework.Views.Popups.MissionIntroPopupView) },
            { PopupNamesType.WinnersWheelInfo, typeof(PirateKings.Framework.Views.Popups.WinnersWheelInfoPopupView) },
            { PopupNamesType.WinnersWheelTimeUp, typeof(PirateKings.Framework.Views.Popups.WinnersWheelTimeUpPopupView) },
            { PopupNamesType.CollectionTutorialIntro, typeof(PirateKings.Framework.Views.Popups.CollectionsTutorialIntroPopupView) },
            { PopupNamesType.PowerupsStore, typeof(PowerupStoreView) }
        };

        public static void Register()
        {
            // Scene ids 0 and 1 are fixed numbers; the rest come from
            // PirateKingsSceneManager.Scene.
            Scenes.Register(0, "Bootstrapper", () => new GameObject("Bootstrapper").AddComponent<BootstrapperContextView>());
            Scenes.Register(1, "Preloader", BuildPreloader);
            Scenes.Register((int)PirateKingsSceneManager.Scene.Main, "Main", BuildMain);
            Scenes.Register((int)PirateKingsSceneManager.Scene.PickUntilFail, "PickUntilFail", BuildPickUntilFail);
            Scenes.Register((int)PirateKingsSceneManager.Scene.GiftAfterPurchase3Chests, "GiftAfterPurchase3Chests", BuildThreeChests);
            // Feature registrations run after the core scenes. A partial method with no
            // implementation does nothing when called.
            RegisterMiniGameScenes();
            RegisterMissionScenes();
            RegisterCollectionsScenes();
            RegisterCompetitionScenes();
        }

        static partial void RegisterMiniGameScenes();

        static partial void RegisterMissionScenes();

        static partial void RegisterCollectionsScenes();

        static partial void RegisterCompetitionScenes();

        static partial void AddGameplayViews(GameObject gameplay);

        static partial void AddMissionViews(GameObject gameplay);

        static partial void AddCollectionsViews(GameObject gameplay);

        static partial void AddCompetitionViews(GameObject gameplay);

        static partial void AddFeatureViews(GameObject gameplay);

        static partial void AddRootComponents(GameObject main);

        private static void BuildMain()
        {
            new GameObject("TransitionManager").AddComponent<TransitionManager>();
            // outOfSpinsPopup is looked up under GUIManager right after the component is added,
            // and it starts inactive.
            new GameObject("GUIManager").AddComponent<GUIManager>().transform.Find("outOfSpinsPopup").gameObject.SetActive(false);
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("TutorialManager").AddComponent<TutorialManager>();
            new GameObject("SlotMachine").AddComponent<SlotMachine>();
            new GameObject("SpinBar").AddComponent<SpinBar>();
            new GameObject("IslandManager").AddComponent<IslandManager>();
            new GameObject("LoadingIcon").AddComponent<LoadingIcon>();
            new GameObject("UguiDarkBackgrounds").AddComponent<PirateKings.GUI.Darkbackground.UguiDarkBackgrounds>();
            // Popups, then the mini-game launcher, then gameplay are each built whole before the
            // next. The root components come last, on a new RootComponents object.
            BuildPopups();
            BuildMiniGameLauncher();
            BuildGameplay();
            AddRootComponents(new GameObject("RootComponents"));
        }

        /// <summary>
        /// The gameplay context's view with the scene objects it hands to the context.
        /// </summary>
        private static void BuildGameplay()
        {
            var root = new GameObject("Gameplay");
            // The root stays inactive while every feature adds its views, so none of them runs
            // Awake or OnEnable before all are added.
            root.SetActive(false);
            root.AddComponent<GameplayContextView>();
            AddGameplayViews(root);
            AddMissionViews(root);
            AddCollectionsViews(root);
            AddCompetitionViews(root);
            AddFeatureViews(root);
            root.SetActive(true);
        }

        /// <summary>
        /// The launcher's transition animators, each transition's state lasting its clip; the blast
        /// camera starts inactive until a mini-game turns it on.
        /// </summary>
        private static void BuildMiniGameLauncher()
        {
            // Unlike the other roots, the launcher's object is active when its context view is
            // added.
            var launcher = new GameObject("MiniGameLauncher").AddComponent<MiniGameLauncherContextView>();
            Transform fx = launcher.transform.Find("miniGameFxManager");
            Animator enter = fx.Find("enterMiniGameAnimator").GetComponent<Animator>();
            // Teaser and entry states last 1 s, and leaves and door states 0.5 s. None of these
            // states sends a callback.
            Scenes.AddAnimatorState(enter, "TeaseMiniGame", "TeaserState", 1f);
            Scenes.AddAnimatorState(enter, "StartMiniGame", "EnterMiniGameState", 1f);
            Animator leaves = fx.Find("leavesAnimator").GetComponent<Animator>();
            Scenes.AddAnimatorState(leaves, "CoverLeaves", "CoverLeavesState", 0.5f);
            Scenes.AddAnimatorState(leaves, "UncoverLeaves", "UncoverLeavesState", 0.5f);
            // raceAnimator and doorsAnimator get the same DoorClose and DoorOpen states.
            foreach (string doors in new[] { "raceAnimator", "doorsAnimator" })
            {
                Animator animator = fx.Find(doors).GetComponent<Animator>();
                Scenes.AddAnimatorState(animator, "DoorClose", "DoorCloseState", 0.5f);
                Scenes.AddAnimatorState(animator, "DoorOpen", "DoorOpenState", 0.5f);
            }
            fx.Find("blastCamera").gameObject.SetActive(false);
        }

        /// <summary>
        /// The egg board: nine eggs, each egg's button picking it.
        /// </summary>
        private static void BuildPickUntilFail()
        {
            var root = new GameObject("PickUntilFail");
            root.AddComponent<MiniGamePickUntilFailContextView>();
            var board = new GameObject("Board");
            board.transform.SetParent(root.transform);
            // Eggs Egg0 to Egg8 get _index values 0 to 8 in creation order.
            for (int i = 0; i < 9; i++)
            {
                var egg = new GameObject("Egg" + i);
                egg.transform.SetParent(board.transform);
                PickUntilFailItemView eggView = egg.AddComponent<PickUntilFailItemView>();
                Scenes.SetField(eggView, "_index", i);
                // Each egg's existing itemButton calls that egg's Clicked.
                egg.transform.Find("itemButton").GetComponent<Button>().onClick.AddPersistentListener(eggView.Clicked);
            }
            // The game view is added only after the loop and on an active board, so all nine eggs
            // exist when its Awake runs.
            board.AddComponent<EasterMiniGameView>();
        }

        /// <summary>
        /// Three chests, each with its collider and contents, under the game's view; the chests' animator sits on
        /// their animations controller, whose claim clip sends ConsumeReward.
        /// </summary>
        private static void BuildThreeChests()
        {
            var root = new GameObject("GiftAfterPurchase3Chests");
            root.SetActive(false);
            root.AddComponent<MiniGameAfterPurchase3ChestsContextView>();
            var game = new GameObject("Chests");
            game.transform.SetParent(root.transform);
            MiniGameAfterPurchase3ChestsView view = game.AddComponent<MiniGameAfterPurchase3ChestsView>();
            var chests = new MGAPChestView[3];
            var contents = new MGAPChestContentsView[3];
            for (int i = 0; i < 3; i++)
            {
                // Chest i and Contents i are siblings under Chests rather than nested, and they
                // share index i in the two arrays.
                var chest = new GameObject("Chest" + i);
                chest.transform.SetParent(game.transform);
                chests[i] = chest.AddComponent<MGAPChestView>();
                chest.AddComponent<BoxCollider>();
                Scenes.SetField(chests[i], "_chestIndex", i);
                var content = new GameObject("Contents" + i);
                content.transform.SetParent(game.transform);
                contents[i] = content.AddComponent<MGAPChestContentsView>();
            }
            // The arrays are assigned after the loop, each holding three entries in index order.
            Scenes.SetField(view, "_chests", chests);
            Scenes.SetField(view, "_chestsContents", contents);
            game.transform.Find("claimButton").GetComponent<Button>().onClick.AddPersistentListener(view.OnClaimButtonClick);
            MGAPChestsAnimationsController animations = game.transform.Find("animationsController").GetComponent<MGAPChestsAnimationsController>();
            Animator chestsAnimator = animations.gameObject.AddComponent<Animator>();
            Scenes.SetField(animations, "_chestsAnimator", chestsAnimator);
            // Claimed triggers the 2 s ClaimedReward state, which sends ConsumeReward at 1 s,
            // halfway through.
            Scenes.AddAnimatorState(chestsAnimator, "Claimed", "ClaimedReward", 2f, (1f, "ConsumeReward"));
            root.SetActive(true);
        }

        /// <summary>
        /// The popup context, its manager and, under the manager, one inactive popup for each name.
        /// The attack's action popup is a prefab.
        /// </summary>
        private static void BuildPopups()
        {
            var root = new GameObject("Popups");
            root.SetActive(false);
            root.AddComponent<PopupContextView>();
            // The attack-done action popup is passed to Scenes.AsPrefab before the named popups
            // are created.
            Scenes.AsPrefab(root.transform.Find("actionPopupManager/attackDoneActionPopup").gameObject);
            var manager = new GameObject("PopupManager");
            manager.transform.SetParent(root.transform);
            manager.AddComponent<PopupManagerView>();
            foreach (KeyValuePair<PopupNamesType, Type> popup in Popups)
            {
                var view = new GameObject(popup.Key.ToString());
                // Each popup object is inactive before its view is added. Activating the root
                // therefore leaves it inactive, and its view does not start until the popup object
                // itself is activated.
                view.SetActive(false);
                view.transform.SetParent(manager.transform);
                view.AddComponent(popup.Value);
            }
            root.SetActive(true);
        }

        private static void BuildPreloader()
        {
            var root = new GameObject("Preloader");
            // The preloader root is active, so its components start as soon as they are added. The
            // GDPR view goes on the existing gdprCompliancePopupPrefab child last.
            root.AddComponent<PreloginContextView>();
            var view = new GameObject("PreloaderView");
            view.transform.SetParent(root.transform);
            view.AddComponent<PreloaderView>();
            view.transform.Find("gdprCompliancePopupPrefab").gameObject.AddComponent<GdprPopupView>();
        }
    }
}
