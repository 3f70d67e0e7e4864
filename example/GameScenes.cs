using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Game.Gameplay;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    /// <summary>
    /// What the scene files would hold: the GameObjects each scene of the build starts with. The
    /// example and the tests register the scenes through this one class.
    /// </summary>
    public static class GameScenes
    {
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
            { PopupNamesType.CollectionTutorialIntro, typeof(PirateKings.Framework.Views.Popups.CollectionsTutorialIntroPopupView) }
        };

        public static void Register()
        {
            Scenes.Register(0, "Bootstrapper", () => new GameObject("Bootstrapper").AddComponent<BootstrapperContextView>());
            Scenes.Register(1, "Preloader", BuildPreloader);
            Scenes.Register((int)PirateKingsSceneManager.Scene.Main, "Main", BuildMain);
        }

        private static void BuildMain()
        {
            new GameObject("TransitionManager").AddComponent<TransitionManager>();
            new GameObject("GUIManager").AddComponent<GUIManager>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("TutorialManager").AddComponent<TutorialManager>();
            new GameObject("SlotMachine").AddComponent<SlotMachine>();
            new GameObject("SpinBar").AddComponent<SpinBar>();
            new GameObject("IslandManager").AddComponent<IslandManager>();
            new GameObject("LoadingIcon").AddComponent<LoadingIcon>();
            BuildPopups();
            new GameObject("MiniGameLauncher").AddComponent<MiniGameLauncherContextView>();
        }

        /// <summary>
        /// The popup context, its manager and, under the manager, one inactive popup for each name.
        /// </summary>
        private static void BuildPopups()
        {
            var root = new GameObject("Popups");
            root.AddComponent<PopupContextView>();
            var manager = new GameObject("PopupManager");
            manager.transform.SetParent(root.transform);
            manager.AddComponent<PopupManagerView>();
            foreach (KeyValuePair<PopupNamesType, Type> popup in Popups)
            {
                var view = new GameObject(popup.Key.ToString());
                view.SetActive(false);
                view.transform.SetParent(manager.transform);
                view.AddComponent(popup.Value);
            }
        }

        private static void BuildPreloader()
        {
            var root = new GameObject("Preloader");
            root.AddComponent<PreloginContextView>();
            var view = new GameObject("PreloaderView");
            view.transform.SetParent(root.transform);
            view.AddComponent<PreloaderView>();
            view.transform.Find("gdprCompliancePopupPrefab").gameObject.AddComponent<GdprPopupView>();
        }
    }
}
