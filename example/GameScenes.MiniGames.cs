/*
 * Registers the bomb strike and piñata mini game scenes and adds the bomb counter to the main
 * gameplay object. Each builder creates an inactive root with its context view and reaches the
 * context view's existing parts by name. It adds templates, colliders, buttons, animators with
 * timed clip events, and private field values, then activates the root so the views start fully
 * set up. Templates for copying sit under an inactive Prefabs holder. Reflection fills the private
 * fields of the assets and of a nested, non-public pair type. The small helpers at the end create
 * named children and set those fields.
 */
using System;
using System.Reflection;
using PirateKings.Assets.Scripts.Framework.Contexts.Views;
using PirateKings.Assets.Scripts.Framework.ScriptableObjectTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Services.MiniGame.BombStrike;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using PirateKings.Framework.ScriptableObjectTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services.MiniGame.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using PirateKings.Game.Gameplay;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScenes
    {
        static partial void RegisterMiniGameScenes()
        {
            // Each scene's enum value is cast to its index, which is the number the scene is
            // registered under.
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeMiniGame, "BombStrikeMiniGame", BuildBombStrike);
            Scenes.Register((int)PirateKingsSceneManager.Scene.Pinata, "Pinata", BuildPinata);
        }

        /// <summary>
        /// The main screen's bomb counter: the bomb and the wood panel are its two buttons. The claim
        /// of the prizes a bomb strike brought back lasts its clip.
        /// </summary>
        private static void AddBombsCounter(GameObject gameplay)
        {
            var counter = new GameObject("BombsCounter");
            // The counter stays inactive while it is parented and its two buttons are wired, so
            // the view starts with its listeners already attached.
            counter.SetActive(false);
            counter.transform.SetParent(gameplay.transform);
            BombsCounterView view = counter.AddComponent<BombsCounterView>();
            // The counter button is looked up by name under the new object, and the wood panel
            // button is created here; they are routed to the bomb and panel handlers respectively.
            counter.transform.Find("counterButton").GetComponent<Button>().onClick.AddPersistentListener(view.OnBombClicked);
            var woodPanel = new GameObject("woodPanelButton");
            woodPanel.transform.SetParent(counter.transform);
            woodPanel.AddComponent<Button>().onClick.AddPersistentListener(view.OnWoodPanelClicked);
            counter.SetActive(true);
            Transform claim = gameplay.GetComponent<GameplayContextView>().BombStrikeClaimAnimation.transform;
            // The ClaimPrizes trigger plays a one-second ClaimPrizes state on the claim
            // animation's animator child.
            Scenes.AddAnimatorState(claim.Find("animator").GetComponent<Animator>(), "ClaimPrizes", "ClaimPrizes", 1f);
        }

        /// <summary>
        /// The bomb strike map: one location for each place the server puts items (the ocean road
        /// moves), the item, health bar and prize chest prefabs, and the tutorial popup. An item or a
        /// chest is tapped on its collider and button; the animators send the ends the game waits for.
        /// </summary>
        private static void BuildBombStrike()
        {
            var root = new GameObject("BombStrikeMiniGame");
            root.SetActive(false);
            BombStrikeMiniGameContextView contextView = root.AddComponent<BombStrikeMiniGameContextView>();
            // The holder is inactive, so the chests, items, health bar and prize amounts placed
            // under it stay inactive in the hierarchy and serve only as templates.
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            prefabs.transform.SetParent(root.transform);

            var chests = new BombStrikePrizeChestView[3];
            PrizeType[] prizeTypes = { PrizeType.Cash, PrizeType.Spins, PrizeType.DailyCoins };
            // The chest and prize type arrays are indexed together, producing CashChest,
            // SpinsChest and DailyCoinsChest, with each chest's PrizeType matching its name.
            for (int i = 0; i < chests.Length; i++)
            {
                chests[i] = AddPrefab<BombStrikePrizeChestView>(prefabs, prizeTypes[i] + "Chest");
                chests[i].PrizeType = prizeTypes[i];
                Scenes.SetField(chests[i], "_collider", chests[i].gameObject.AddComponent<BoxCollider>());
                chests[i].gameObject.AddComponent<Button>().onClick.AddPersistentListener(chests[i].OnChestClicked);
                Animator chestAnimator = chests[i].gameObject.AddComponent<Animator>();
                Scenes.SetField(chests[i], "_animator", chestAnimator);
                // The Land and Sea triggers play the on-land or at-sea reveal. Each lasts one
                // second and sends OnChestRevealAnimationCompleted at its end.
                Scenes.AddAnimatorState(chestAnimator, "Land", "ChestOnLand", 1f, (1f, "OnChestRevealAnimationCompleted"));
                Scenes.AddAnimatorState(chestAnimator, "Sea", "ChestAtSea", 1f, (1f, "OnChestRevealAnimationCompleted"));
            }
            var prizePrefabs = ScriptableObject.CreateInstance<BombStrikePrizePrefabs>();
            // The chest array is stored in the asset's private field by reflection. The asset is
            // then shared by every prize view below.
            SetAssetField(prizePrefabs, "_prizeChests", chests);

            BombStrikeItemType[] itemTypes = { BombStrikeItemType.Tower, BombStrikeItemType.BigFort, BombStrikeItemType.Ship };
            var items = new DamageableItemView[itemTypes.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = AddPrefab<DamageableItemView>(prefabs, itemTypes[i].ToString());
                Scenes.SetField(items[i], "_itemType", itemTypes[i]);
                // Every item has a single smoke activation point at 0.5 and a single smoke and
                // bomb pair, so the one smoke column belongs to that point.
                Scenes.SetField(items[i], "_smokeColumnHealthActivationPoints", new[] { 0.5f });
                Scenes.SetField(items[i], "_smokeFxAndBombLocation", SmokePairs(items[i]));
                items[i].gameObject.AddComponent<BoxCollider>();
                items[i].gameObject.AddComponent<Button>().onClick.AddPersistentListener(items[i].OnItemClicked);
                // The Sink trigger plays a one-second state that sends OnItemSinkAnimationEnded as
                // it finishes.
                Scenes.AddAnimatorState(items[i].gameObject.AddComponent<Animator>(), "Sink", "Sink", 1f, (1f, "OnItemSinkAnimationEnded"));
            }
            var itemPrefabs = ScriptableObject.CreateInstance<BombStrikeDamageableItemPrefabs>();
            SetAssetField(itemPrefabs, "_damageableItems", items);

            BombStrikeLocationType[] locationTypes = { BombStrikeLocationType.Braavos, BombStrikeLocationType.Winterfell, BombStrikeLocationType.OceanRoad };
            var locations = new GameObject[locationTypes.Length];
            for (int i = 0; i < locations.Length; i++)
            {
                locations[i] = new GameObject(locationTypes[i].ToString());
                locations[i].transform.SetParent(root.transform);
                LocationMediator location = locations[i].AddComponent<LocationMediator>();
                Scenes.SetField(location, "_type", locationTypes[i]);
                // Only the ocean road is marked as moveable; Braavos and Winterfell are not.
                Scenes.SetField(location, "_isMoveableLocation", locationTypes[i] == BombStrikeLocationType.OceanRoad);
                BombStrikePrizeContainer prizeContainer = locations[i].transform.Find("prizeContainer").GetComponent<BombStrikePrizeContainer>();
                // Passing true includes prize views on inactive objects, so every prize view under
                // the container gets the shared prize asset and three children, prize0 to prize2,
                // as its prize spots.
                foreach (BombStrikePrizeView prizeView in prizeContainer.GetComponentsInChildren<BombStrikePrizeView>(true))
                {
                    Scenes.SetField(prizeView, "_bombStrikePrizePrefabs", prizePrefabs);
                    Scenes.SetField(prizeView, "_prizeLocations", new[] { Child(prizeView, "prize0"), Child(prizeView, "prize1"), Child(prizeView, "prize2") });
                }
            }

            foreach (string prizeAmount in new[] { "prizeAmountCash", "prizeAmountDailyCoin", "prizeAmountSpins" })
            {
                // The three prize amount objects move from the UI service into the inactive
                // holder, which makes them templates too. Passing false keeps their local layout.
                contextView.UiComponentsService.transform.Find(prizeAmount).SetParent(prefabs.transform, false);
            }

            BombStrikeMapBuilderService mapBuilder = contextView.MapBuilderService;
            Scenes.SetField(mapBuilder, "_locations", locations);
            Scenes.SetField(mapBuilder, "_damageableItemPrefabs", itemPrefabs);
            HealthBarView healthBar = AddPrefab<HealthBarView>(prefabs, "HealthBar");
            healthBar.transform.Find("button").GetComponent<Button>().onClick.AddPersistentListener(healthBar.OnButtonPressed);
            Animator healthBarAnimator = healthBar.gameObject.AddComponent<Animator>();
            Scenes.SetField(healthBar, "_animator", healthBarAnimator);
            // Hide lasts 0.5 and sends OnHealthBarHidden at its end.
            Scenes.AddAnimatorState(healthBarAnimator, "Hide", "Hide", 0.5f, (0.5f, "OnHealthBarHidden"));
            Scenes.SetField(mapBuilder, "_healthBarPrefab", healthBar.gameObject);

            BombHitFxView bomb = contextView.FxManager.transform.Find("bombStrikePrefab").GetComponent<BombHitFxView>();
            // The playBombStrike trigger runs a 0.5 second state that sends both of its events at
            // its end, in the order they are listed.
            Scenes.AddAnimatorState(bomb.gameObject.AddComponent<Animator>(), "playBombStrike", "BombStrike", 0.5f, (0.5f, "BombStrikeAnimaitonEnded"), (0.5f, "DestroyBomb"));
            Scenes.AddAnimatorState(contextView.BombsIndicator.transform.Find("animator").GetComponent<Animator>(), "OutOfBombs", "out_of_bombs_message", 2f);

            Transform prizeBar = contextView.MiniGameManager.transform.Find("prizeBarView");
            Scenes.AddAnimatorState(prizeBar.Find("animator").GetComponent<Animator>(), "OpenPrizesBar", "PrizesBarIsOpen", 0.5f);
            foreach (string item in new[] { "cashItemView", "spinsItemView", "dailyCoinsItemView" })
            {
                // Each of the three prize bar items gets a tweener for its running amount and a
                // new text child, both stored in its private fields.
                BombStrikePrizeBarItemView itemView = prizeBar.Find(item).GetComponent<BombStrikePrizeBarItemView>();
                Scenes.SetField(itemView, "_runningTextTween", itemView.gameObject.AddComponent<ValueToTween>());
                Scenes.SetField(itemView, "_prizeAmountText", Child(itemView, "prizeAmountText").gameObject.AddComponent<TextMeshProUGUI>());
            }

            var tutorial = new GameObject("TutorialPopup");
            tutorial.transform.SetParent(root.transform);
            BombStrikeTutorialPopupView tutorialView = tutorial.AddComponent<BombStrikeTutorialPopupView>();
            // The tutorial popup gets two new slide children, and they are stored in order as its
            // slides.
            Scenes.SetField(tutorialView, "_slides", new[] { Child(tutorialView, "slide0").gameObject, Child(tutorialView, "slide1").gameObject });
            root.SetActive(true);
        }

        /// <summary>
        /// The piñata game's screen with its ready button and the event system its taps come from.
        /// The facade, the popup and the piñata each have their animator on their own object, whose
        /// clips send the ends the code waits for; a tap on the piñata's collider goes to OnClick.
        /// </summary>
        private static void BuildPinata()
        {
            var root = new GameObject("Pinata");
            root.SetActive(false);
            PinataMiniGameContextView contextView = root.AddComponent<PinataMiniGameContextView>();
            // The UI manager's children popupView and facadeView are found by name; the ready
            // button is made here under the popup.
            Transform ui = contextView.PinataMiniGameUiManager.transform;
            Transform popup = ui.Find("popupView");
            var ready = new GameObject("readyButton");
            ready.transform.SetParent(popup);
            ready.AddComponent<Button>().onClick.AddPersistentListener(popup.GetComponent<PinataPopupView>().OnReadyButtonClicked);
            Animator popupAnimator = popup.gameObject.AddComponent<Animator>();
            Scenes.AddAnimatorState(popupAnimator, "Show", "Show", 0.5f);
            // The Click trigger starts a three-second countdown that sends OnCountDownStarted at
            // time 0 and OnCountDownFinished at time 3.
            Scenes.AddAnimatorState(popupAnimator, "Click", "CountDown", 3f, (0f, "OnCountDownStarted"), (3f, "OnCountDownFinished"));
            Scenes.AddAnimatorState(popupAnimator, "TimesUp", "TimesUp", 1f, (1f, "OnTimesUpAnimationEnded"));
            Scenes.AddAnimatorState(popupAnimator, "Hide", "Hide", 0.5f, (0.5f, "OnHideAnimationEnded"));
            Animator facadeAnimator = ui.Find("facadeView").gameObject.AddComponent<Animator>();
            Scenes.AddAnimatorState(facadeAnimator, "Open", "Open", 1f, (1f, "OnFacadeOpen"));
            Scenes.AddAnimatorState(facadeAnimator, "Close", "Close", 1f, (1f, "OnFacadeClose"));

            PinataMiniGamePinataView pinata = contextView.PinataMiniGamePinataView;
            Animator pinataAnimator = pinata.gameObject.AddComponent<Animator>();
            // The piñata's animator is kept in its private field. Its Die trigger plays the Break
            // state, so the trigger name and the state name are different.
            Scenes.SetField(pinata, "_animator", pinataAnimator);
            Scenes.AddAnimatorState(pinataAnimator, "Show", "Show", 0.5f);
            Scenes.AddAnimatorState(pinataAnimator, "Click", "Click", 0.2f);
            Scenes.AddAnimatorState(pinataAnimator, "Die", "Break", 0.5f, (0.5f, "OnBreakAnimationEnded"));
            Scenes.AddAnimatorState(pinataAnimator, "Hide", "Hide", 0.5f, (0.5f, "OnPinataHidden"));
            pinata.gameObject.AddComponent<BoxCollider>();
            // The entry's callback calls OnClick. The collider added above gives the object
            // something that input can hit.
            var tap = new EventTrigger.Entry();
            tap.callback.AddPersistentListener(pinata.OnClick);
            pinata.gameObject.AddComponent<EventTrigger>().triggers.Add(tap);
            // A scene needs an event system with an input module for EventTrigger and Button
            // events to be sent, so one is created under the root.
            var events = new GameObject("EventSystem");
            events.transform.SetParent(root.transform);
            events.AddComponent<EventSystem>();
            events.AddComponent<StandaloneInputModule>();
            root.SetActive(true);
        }

        /// <summary>
        /// This does the same work as AddChild in the race code: a named child under the holder,
        /// carrying the returned component.
        /// </summary>
        private static T AddPrefab<T>(GameObject holder, string name) where T : Component
        {
            var prefab = new GameObject(name);
            prefab.transform.SetParent(holder.transform);
            return prefab.AddComponent<T>();
        }

        private static void SetAssetField(ScriptableObject asset, string field, object value)
        {
            // GetField returns null when no private instance field has that name, and in that case
            // SetValue throws a NullReferenceException, so the field names must match the asset's
            // fields exactly.
            asset.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(asset, value);
        }

        /// <summary>
        /// This overload takes a component and parents the new object to that component's
        /// transform, keeping its world pose.
        /// </summary>
        private static Transform Child(Component parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.transform;
        }

        /// <summary>
        /// One smoke column and the spot a bomb lands for it.
        /// </summary>
        private static Array SmokePairs(DamageableItemView item)
        {
            // The pair type is nested and non-public, so it is found, created and filled through
            // reflection.
            Type pairType = typeof(DamageableItemView).GetNestedType("SmokeFXAndBombLocationPair", BindingFlags.NonPublic);
            object pair = Activator.CreateInstance(pairType);
            pairType.GetField("BombStrikeLocation").SetValue(pair, Child(item, "bombLocation").gameObject);
            GameObject smoke = Child(item, "smokeColumn").gameObject;
            smoke.SetActive(false);
            pairType.GetField("SmokeColumnFx").SetValue(pair, smoke);
            // A typed array of length 1 is made with Array.CreateInstance because the view's field
            // holds an array of the nested type, and an object array could not be assigned to it.
            Array pairs = Array.CreateInstance(pairType, 1);
            pairs.SetValue(pair, 0);
            return pairs;
        }
    }
}
