using PirateKings.Assets.Scripts.Framework.Views.Leaderboard;
using PirateKings.Assets.Scripts.Framework.Views.NavButtons;
using PirateKings.Assets.Scripts.Framework.Views.PremiumStore;
using PirateKings.Assets.Scripts.Framework.Views.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Leaderboard;
using PirateKings.Framework;
using PirateKings.Framework.Views;
using PirateKings.Framework.Views.FirstMenuPage.SideMenu;
using PirateKings.GUI.MainMenu;
using PirateKings.GUI.Side_Menus.Main_Menu_New;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScenes
    {
        /// <summary>
        /// The main screen's own objects: the main menu's view and avatars page with the free-chest
        /// and other buttons in its side menu, the nav free-chest and promotion buttons (the GUI
        /// manager's promotion button is the one under the gameplay context), the top wood bar's
        /// leaderboard and store contents, the wheel's spin button and the attack view (cannon, its
        /// double-hit indicator hidden, target buttons, menu).
        /// </summary>
        static partial void AddGameplayViews(GameObject gameplay)
        {
            GameplayContextView contextView = gameplay.GetComponent<GameplayContextView>();
            Transform root = gameplay.transform;
            AddBombsCounter(gameplay);

            MainMenuController menu = contextView.MainMenuController;
            MainMenuView menuView = GameplayScene.Inactive(menu.transform, "MainMenuView").AddComponent<MainMenuView>();
            Object.DestroyImmediate(menuView.transform.Find("mainMenuController").gameObject);
            Scenes.SetField(menuView, "_mainMenuController", menu);
            menuView.gameObject.SetActive(true);
            Child(menu.transform, "MyPirateAvatars").AddComponent<MyPirateAvatarsView>();

            GameObject chestButton = GameplayScene.Inactive(menu.transform.Find("sideMenu"), "MenuFreeChestVideoButton");
            MenuFreeChestVideoButtonView chestView = chestButton.AddComponent<MenuFreeChestVideoButtonView>();
            chestButton.AddComponent<Button>().onClick.AddPersistentListener(chestView.ButtonClickedHandler);
            chestButton.SetActive(true);
            AddSideMenuButtons(menu.transform.Find("sideMenu"));

            GameplayScene.Inactive(root, "NavFreeChestVideoButton").AddComponent<NavFreeChestVideoButtonView>().gameObject.SetActive(true);

            Object.Destroy(GUIManager.Instance.GetComponentInChildren<PromotionalNavButtonView>(true).gameObject);
            PromotionalNavButtonView promotion = GameplayScene.Inactive(root, "PromotionalNavButton").AddComponent<PromotionalNavButtonView>();
            Scenes.SetField(GUIManager.Instance, "_promotionalNavButton", promotion);
            promotion.gameObject.SetActive(true);

            AddWoodBarContents(contextView.TopWoodBarView);

            AddWheel(contextView);
            GameplayScene.Inactive(root, "AttackManager").AddComponent<AttackManager>().gameObject.SetActive(true);
            GameplayScene.Inactive(root, "AttackMenu").AddComponent<AttackMenu>().gameObject.SetActive(true);
            GameplayScene.Inactive(root, "AttackButtons").AddComponent<AttackButtons>().gameObject.SetActive(true);
            GameObject cannon = GameplayScene.Inactive(root, "Cannon");
            cannon.AddComponent<CannonAnimations>();
            cannon.transform.Find("multiplierIndicator").gameObject.SetActive(false);
            cannon.SetActive(true);
            AddAttackWorld(contextView);
        }

        /// <summary>
        /// The spin button on the bet wheel's view: a tap spins, pressing and holding it starts auto spin. The view's
        /// animator plays the switch to another bet's wheel.
        /// </summary>
        private static void AddWheel(GameplayContextView contextView)
        {
            Wheel wheel = GameplayScene.Inactive(contextView.transform, "Wheel").AddComponent<Wheel>();
            Object.DestroyImmediate(wheel.transform.Find("wheelView").gameObject);
            Scenes.SetField(wheel, "_wheelView", contextView.WheelView);
            Animator switchAnimator = contextView.WheelView.transform.Find("animator").GetComponent<Animator>();
            Scenes.AddAnimatorState(switchAnimator, "bet_increased", "bet_increased", 0.5f);
            Scenes.AddAnimatorState(switchAnimator, "bet_decreased", "bet_decreased", 0.5f);
            EventTrigger hold = wheel.transform.Find("spinButton").gameObject.AddComponent<EventTrigger>();
            var down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
            down.callback.AddPersistentListener(data => wheel.OnSpinButtonDown());
            var up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
            up.callback.AddPersistentListener(data => wheel.OnSpinButtonUp());
            hold.triggers.Add(down);
            hold.triggers.Add(up);
            wheel.gameObject.SetActive(true);
        }

        /// <summary>
        /// The side menu's settings button and share region (one of them stays, by the login's
        /// share flag), its offerwall button and its bomb strike button.
        /// </summary>
        private static void AddSideMenuButtons(Transform sideMenu)
        {
            Child(sideMenu, "SettingsButton").AddComponent<SettingsButtonVisibilityController>();
            Child(sideMenu, "ShareGameRegion").AddComponent<ShareGameRegionVisibilityController>();
            Child(sideMenu, "OfferwallButton").AddComponent<MenuOfferwallButtonView>();
            Child(sideMenu, "BombStrikeButton").AddComponent<MainMenuBombStrikeButton>();
        }

        /// <summary>
        /// What the attack needs beside its views: the top menu, the splash, the shaking world camera,
        /// and the attack island's items and flag.
        /// </summary>
        private static void AddAttackWorld(GameplayContextView contextView)
        {
            Transform root = contextView.transform;
            GameplayScene.Inactive(root, "TopMenu").AddComponent<TopMenu>().gameObject.SetActive(true);
            GameplayScene.Inactive(root, "WaterSplash").AddComponent<WaterSplash>().gameObject.SetActive(true);

            GameObject worldCamera = GameplayScene.Inactive(root, "WorldCamera");
            worldCamera.tag = "MainCamera";
            worldCamera.AddComponent<Camera>();
            worldCamera.AddComponent<CameraShake>();
            worldCamera.SetActive(true);

            Island attackIsland = IslandManager.Instance.AttackIsland;
            var items = new ItemContainer[(int)IslandItemType.Animals + 1];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = GameplayScene.Inactive(attackIsland.transform, (IslandItemType)i + "Item").AddComponent<ItemContainer>();
                Scenes.SetField(items[i], "_itemType", (IslandItemType)i);
                items[i].gameObject.SetActive(true);
            }
            Scenes.SetField(attackIsland, "_items", items);
            attackIsland.transform.Find("flag").GetComponent<Renderer>().material = new Material(Shader.Find("Standard"));
        }

        /// <summary>
        /// One content a TopWoodBarContentType, in its order: the leaderboard and the premium store;
        /// the others stay empty holders until their area fills them.
        /// </summary>
        private static void AddWoodBarContents(TopWoodBarView woodBar)
        {
            var contents = new GameObject[(int)TopWoodBarContentType.FriendsConnect + 1];
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i] = GameplayScene.Inactive(woodBar.transform, (TopWoodBarContentType)i + "Content");
            }

            LeaderboardView leaderboard = contents[(int)TopWoodBarContentType.Leaderboard].AddComponent<LeaderboardView>();
            Child(leaderboard.transform, "closeButton").AddComponent<Button>().onClick.AddPersistentListener(leaderboard.OnCloseLeaderboardClicked);
            LeaderboardItemList list = leaderboard.transform.Find("itemList").GetComponent<LeaderboardItemList>();
            Scenes.SetField(list, "_itemTemplate", LeaderboardRow(list.transform, "Row"));
            Scenes.SetField(list, "_mainPlayerItem", LeaderboardRow(list.transform, "PlayerRow"));
            Scenes.SetField(list, "_content", list.transform);

            contents[(int)TopWoodBarContentType.PremiumStore].AddComponent<PremiumStoreView>();
            Scenes.SetField(woodBar, "_contents", contents);
        }

        /// <summary>
        /// A leaderboard row with a trophy for each of the first three places.
        /// </summary>
        private static LeaderBoardItem LeaderboardRow(Transform parent, string name)
        {
            LeaderBoardItem row = GameplayScene.Inactive(parent, name).AddComponent<LeaderBoardItem>();
            var trophies = new Sprite[3];
            for (int i = 0; i < trophies.Length; i++)
            {
                trophies[i] = Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), Vector2.zero);
            }
            Scenes.SetField(row, "_trophyTextures", trophies);
            row.gameObject.SetActive(true);
            return row;
        }

        private static class GameplayScene
        {
            public static GameObject Inactive(Transform parent, string name)
            {
                var child = new GameObject(name);
                child.SetActive(false);
                child.transform.SetParent(parent, false);
                return child;
            }
        }
    }
}
