/*
 * Builds the mission scenes' starting GameObjects in code and registers one builder per scene id.
 * Every builder goes through BuildMissionScene, which keeps the root inactive while its content is
 * wired. The bomb strike maps and bosses then share AddTargetButtons for their popups, health bar
 * and bomb effect. Serialized private fields are filled by reflection, either through
 * Scenes.SetField or through SetPrivate and PrivateArray here; PrivateArray creates instances of
 * private nested classes. Location ids 1 to 4 come from MissionLocations and number the map
 * locations, boss parts, pivots and trigger names alike.
 */
using System;
using System.Reflection;
using PirateKings.Assets.Scripts.Framework.Contexts.Views;
using PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay;
using PirateKings.Assets.Scripts.Framework.Managers.Missions;
using PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget;
using PirateKings.Assets.Scripts.Framework.Views.MissionCard;
using PirateKings.Assets.Scripts.Framework.Views.Missions;
using PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.Managers.Missions.BuildIsland;
using PirateKings.Framework.ScriptableObjectTypes.Missions.BombStrikeMissionTarget.Boss;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using PirateKings.Framework.Views.Missions;
using PirateKings.Game.Gameplay;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The missions' scenes: the mission card, the bomb strike maps and bosses, the build-island
    /// target, and the indicator on the main screen. The animators the code waits for play their
    /// states and send their clips' ends.
    /// </summary>
    public static partial class GameScenes
    {
        /// <summary>
        /// Covers non-public instance fields only, and SetPrivate uses it. A private field declared
        /// on a base class is therefore not found.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Location ids shared by map locations, boss parts, boss pivots and placement triggers.
        /// Changing this array changes how many of each are built, and PrivateArray uses it as its
        /// default id list.
        /// </summary>
        private static readonly int[] MissionLocations = { 1, 2, 3, 4 };

        /// <summary>
        /// Each scene is registered with an id from PirateKingsSceneManager.Scene, a name and a
        /// builder delegate, which is not run here.
        /// </summary>
        static partial void RegisterMissionScenes()
        {
            Scenes.Register((int)PirateKingsSceneManager.Scene.MissionCard, "MissionCard", () => BuildMissionScene<MissionCardContextView>("MissionCard", root =>
            {
                // Path lookups under the root rely on these children existing once the context
                // view is added. Find returns null otherwise, and the next member access throws.
                Transform cash = root.transform.Find("missionCardManager/missionCardView/grandPrizeCashText");
                // A new TextMeshProUGUI is created under the cash text object and handed to its
                // CashDisplayer as _cashText.
                var text = new GameObject("cashText");
                text.transform.SetParent(cash);
                Scenes.SetField(cash.GetComponent<CashDisplayer>(), "_cashText", text.AddComponent<TextMeshProUGUI>());
                // The card view is taken from the cash text's parent, so grandPrizeCashText must
                // stay a direct child of missionCardView.
                MissionCardView card = cash.parent.GetComponent<MissionCardView>();
                // The back button already has a Button, while the info button gets one added. Both
                // call the card's handlers through persistent listeners.
                card.transform.Find("backButton").GetComponent<Button>().onClick.AddPersistentListener(card.OnBackButtonClicked);
                Child(card.transform, "infoButton").AddComponent<Button>().onClick.AddPersistentListener(card.OnInfoButtonClicked);
                // The card's animator is added and stored in _animator. Show and Hide each last
                // 0.5 s and send their end callback at 0.5 s, the clip's end.
                Animator cardAnimator = card.gameObject.AddComponent<Animator>();
                Scenes.SetField(card, "_animator", cardAnimator);
                Scenes.AddAnimatorState(cardAnimator, "Show", "Show", 0.5f, (0.5f, "OnShowCardAnimationEnd"));
                Scenes.AddAnimatorState(cardAnimator, "Hide", "Hide", 0.5f, (0.5f, "OnHideCardAnimationEnd"));
                root.transform.Find("missionCardFxManager/prizesPanel").gameObject.SetActive(false);
            }));
            // The four map scenes differ only in the target component type that BuildBsTarget
            // adds.
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeIslandsMap, "BombStrikeIslandsMap", () => BuildBsTarget<MissionBsIslandsTarget>("BombStrikeIslandsMap"));
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeOceanMap, "BombStrikeOceanMap", () => BuildBsTarget<MissionBsOceanTarget>("BombStrikeOceanMap"));
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeClassic, "BombStrikeClassic", () => BuildBsTarget<MissionBsClassicTarget>("BombStrikeClassic"));
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeTowerDefence, "BombStrikeTowerDefence", () => BuildBsTarget<MissionBsTowerDefenseTarget>("BombStrikeTowerDefence"));
            // Both boss scenes share one layout; only the scene id and name differ.
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeBossShip, "BombStrikeBossShip", () => BuildBsBoss("BombStrikeBossShip"));
            Scenes.Register((int)PirateKingsSceneManager.Scene.BombStrikeBossBigFort, "BombStrikeBossBigFort", () => BuildBsBoss("BombStrikeBossBigFort"));
            Scenes.Register((int)PirateKingsSceneManager.Scene.BuildIsland, "BuildIsland", () => BuildMissionScene<MissionBuildIslandTargetContextView>("BuildIsland", root =>
            {
                // The build-island target sits on its own Target child under the root, and the
                // shop panel starts hidden.
                var target = new GameObject("Target");
                target.transform.SetParent(root.transform);
                target.AddComponent<MissionBuildIslandTarget>();
                root.transform.Find("buildIslandShopView/shopPanel").gameObject.SetActive(false);
            }));
        }

        static partial void AddMissionViews(GameObject gameplay)
        {
            // The world camera found under the gameplay root carries the AudioListener.
            gameplay.transform.Find("gameWorldCamera").gameObject.AddComponent<AudioListener>();
        }

        /// <summary>
        /// The indicators bar's missions indicator, its time-up mark hidden until the time is up.
        /// </summary>
        private static GameObject MissionsIndicatorPrefab(Transform parent)
        {
            GameObject indicator = Child(parent, "MissionsIndicator");
            indicator.AddComponent<MissionsIndicatorView>();
            indicator.transform.Find("timerEnded").gameObject.SetActive(false);
            return indicator;
        }

        /// <summary>
        /// The context view on an inactive root, the scene's content added, then the root activated.
        /// </summary>
        private static GameObject BuildMissionScene<TContextView>(string name, Action<GameObject> content) where TContextView : Component
        {
            var root = new GameObject(name);
            // Components added to an inactive root do not run Awake or OnEnable until it is
            // activated. The context view and the content's components therefore start only after
            // content has finished wiring their fields.
            root.SetActive(false);
            root.AddComponent<TContextView>();
            // A null content callback is allowed and yields a root with only the context view.
            content?.Invoke(root);
            root.SetActive(true);
            return root;
        }

        /// <summary>
        /// A map's locations 1 to 4, each falling back to the small or big default item.
        /// </summary>
        private static void BuildBsTarget<TTarget>(string name) where TTarget : MissionBsBasedTarget
        {
            BuildMissionScene<MissionBsTargetContextView>(name, root =>
            {
                // One prefab table is created per scene and shared by all four locations. Its
                // three items come from ItemPrefab, which places them under one inactive
                // ItemPrefabs holder.
                var prefabs = ScriptableObject.CreateInstance<BsMissionTargetItemPrefabs>();
                SetPrivate(prefabs, "_items", new[] { ItemPrefab(root, BsTargetItemType.SmallBomb), ItemPrefab(root, BsTargetItemType.BigBomb), ItemPrefab(root, BsTargetItemType.BigShip) });
                // One controller per entry of MissionLocations, with index i holding location id
                // MissionLocations[i].
                var locations = new BsTargetLocationController[MissionLocations.Length];
                for (int i = 0; i < locations.Length; i++)
                {
                    var location = new GameObject("Location" + MissionLocations[i]);
                    location.transform.SetParent(root.transform);
                    locations[i] = location.AddComponent<BsTargetLocationController>();
                    Scenes.SetField(locations[i], "_locationId", MissionLocations[i]);
                    // Odd indices are big. i = 0 and 2 give small locations 1 and 3, and i = 1 and
                    // 3 give big locations 2 and 4.
                    Scenes.SetField(locations[i], "_isLocationBig", i % 2 == 1);
                    Scenes.SetField(locations[i], "_bsMissionTargetItemPrefabs", prefabs);
                }

                // The target is created after the locations exist and receives the whole
                // controller array in _locationControllers.
                var target = new GameObject("Target");
                target.transform.SetParent(root.transform);
                Scenes.SetField(target.AddComponent<TTarget>(), "_locationControllers", locations);
                AddTargetButtons(target.transform);
            });
        }

        /// <summary>
        /// The boss's parts at locations 1 to 4, each with its health bar pivot, hit pivot and
        /// trigger name.
        /// </summary>
        private static void BuildBsBoss(string name)
        {
            BuildMissionScene<MissionBsTargetContextView>(name, root =>
            {
                // bossMediator is looked up under the target right after MissionBsBossTarget is
                // added, so that child must exist by then.
                var target = new GameObject("Target");
                target.transform.SetParent(root.transform);
                target.AddComponent<MissionBsBossTarget>();
                BsTargetBossMediator boss = target.transform.Find("bossMediator").GetComponent<BsTargetBossMediator>();
                // PrivateArray builds four BossPartGameobjectPair elements, one per location id.
                // For id 2, the element gets Pivot set to a new HealthPivot2 object and LocationId
                // set to 2.
                Scenes.SetField(boss, "_bossHealthPivots", PrivateArray(typeof(BsTargetBossMediator), "BossPartGameobjectPair", id => new object[] { "Pivot", new GameObject("HealthPivot" + id), "LocationId", id }));
                // Same shape for the bomb hit pivots, named HitPivot1 to HitPivot4.
                Scenes.SetField(boss, "_bossBombHitLocationPivots", PrivateArray(typeof(BsTargetBossMediator), "BossPartGameobjectPair", id => new object[] { "Pivot", new GameObject("HitPivot" + id), "LocationId", id }));
                // Placement triggers map each location id to a base name; id 3 gives PlacementId 3
                // and TriggerBaseName Part3. The animator states below append Hit or Break to that
                // same base name, so the two must stay in step.
                var triggers = ScriptableObject.CreateInstance<MissionBossItemTriggerNames>();
                SetPrivate(triggers, "_placementTriggers", PrivateArray(typeof(MissionBossItemTriggerNames), "PlacementTrigger", id => new object[] { "PlacementId", id, "TriggerBaseName", "Part" + id }));
                BsTargetBossView view = boss.transform.Find("view").GetComponent<BsTargetBossView>();
                Scenes.SetField(view, "_bossItemBaseTriggerNames", triggers);
                // The boss view's animator is added and stored in _bossShipAnimator.
                // FinalDestruction lasts 1 s and sends OnFinalDestructionAnimationComplete at its
                // end.
                Animator animator = view.gameObject.AddComponent<Animator>();
                Scenes.SetField(view, "_bossShipAnimator", animator);
                Scenes.AddAnimatorState(animator, "FinalDestruction", "FinalDestruction", 1f, (1f, "OnFinalDestructionAnimationComplete"));
                // Each part gets a 0.3 s Hit state and a 0.5 s Break state, both ending with
                // OnAnimationComplete. For id 1 these are Part1Hit and Part1Break.
                foreach (int id in MissionLocations)
                {
                    Scenes.AddAnimatorState(animator, "Part" + id + "Hit", "Part" + id + "Hit", 0.3f, (0.3f, "OnAnimationComplete"));
                    Scenes.AddAnimatorState(animator, "Part" + id + "Break", "Part" + id + "Break", 0.5f, (0.5f, "OnAnimationComplete"));
                }
                AddTargetButtons(target.transform);
            });
        }

        /// <summary>
        /// The end-target and end-mission popups' buttons, the health bar prefab's button, and the
        /// out-of-bombs message hidden until the bombs run out. The popups' animator shows and hides
        /// each popup; the health bar's hide and the bomb's strike send their ends.
        /// </summary>
        private static void AddTargetButtons(Transform target)
        {
            target.Find("uiManager/outOfBombsMessage").gameObject.SetActive(false);
            // The popup manager is an existing child. Its two close buttons are new Button
            // components that call HideEndTargetPopup and HideEndMissionPopup.
            MissionTargetPopupManager popups = target.Find("popupManager").GetComponent<MissionTargetPopupManager>();
            Child(popups.transform, "endTargetButton").AddComponent<Button>().onClick.AddPersistentListener(popups.HideEndTargetPopup);
            Child(popups.transform, "endMissionButton").AddComponent<Button>().onClick.AddPersistentListener(popups.HideEndMissionPopup);
            Animator popupsAnimator = popups.transform.Find("popupsAnimator").GetComponent<Animator>();
            // Each pair maps a trigger suffix to a state prefix. (TargetAction, Action) gives
            // trigger ShowTargetAction playing ActionShow and HideTargetAction playing ActionHide,
            // each 0.5 s with no callback.
            foreach ((string trigger, string state) in new[] { ("TargetAction", "Action"), ("TargetEnd", "TargetEnd"), ("MissionEnd", "MissionEnd") })
            {
                Scenes.AddAnimatorState(popupsAnimator, "Show" + trigger, state + "Show", 0.5f);
                Scenes.AddAnimatorState(popupsAnimator, "Hide" + trigger, state + "Hide", 0.5f);
            }

            // The health bar prefab's existing button calls OnButtonPressed. Its added animator is
            // stored in _animator, and its 0.5 s Hide sends OnHealthBarHidden at the end.
            BsTargetHealthBarView healthBar = target.Find("uiManager/healthBarPrefab").GetComponent<BsTargetHealthBarView>();
            healthBar.transform.Find("button").GetComponent<Button>().onClick.AddPersistentListener(healthBar.OnButtonPressed);
            Animator healthBarAnimator = healthBar.gameObject.AddComponent<Animator>();
            Scenes.SetField(healthBar, "_animator", healthBarAnimator);
            Scenes.AddAnimatorState(healthBarAnimator, "Hide", "Hide", 0.5f, (0.5f, "OnHealthBarHidden"));
            // The bomb strike prefab gets a new animator. Its 0.5 s BombStrike state sends
            // BombStrikeAnimaitonEnded and then DestroyBomb, both at 0.5 s, in the listed order.
            Animator bomb = target.Find("fxManager/bombStrikePrefab").gameObject.AddComponent<Animator>();
            Scenes.AddAnimatorState(bomb, "playBombStrike", "BombStrike", 0.5f, (0.5f, "BombStrikeAnimaitonEnded"), (0.5f, "DestroyBomb"));
        }

        /// <summary>
        /// An item prefab kept under an inactive holder: one bomb location with its smoke column,
        /// smoke starting at half health; its animator's sink sends its end.
        /// </summary>
        private static BsTargetItemView ItemPrefab(GameObject root, BsTargetItemType type)
        {
            // The first call for a root creates the inactive ItemPrefabs holder, and later calls
            // reuse it, so a scene's three items share one holder. Because the holder is inactive,
            // its items' components do not start.
            Transform holder = root.transform.Find("ItemPrefabs");
            if (holder == null)
            {
                holder = new GameObject("ItemPrefabs").transform;
                holder.SetParent(root.transform);
                holder.gameObject.SetActive(false);
            }

            // The item is named after its type, such as SmallBomb, BigBomb or BigShip.
            var item = new GameObject(type.ToString());
            item.transform.SetParent(holder);
            BsTargetItemView view = item.AddComponent<BsTargetItemView>();
            // A new button child calls this item's OnItemClicked.
            Child(item.transform, "button").AddComponent<Button>().onClick.AddPersistentListener(view.OnItemClicked);
            Scenes.SetField(view, "_itemType", type);
            // Holds a single activation point, at half health.
            Scenes.SetField(view, "_smokeColumnHealthActivationPoints", new[] { 0.5f });
            Animator animator = item.AddComponent<Animator>();
            Scenes.SetField(view, "_animator", animator);
            // Sink lasts 1 s and sends OnItemSinkAnimationEnded at its end.
            Scenes.AddAnimatorState(animator, "Sink", "Sink", 1f, (1f, "OnItemSinkAnimationEnded"));
            var bomb = new GameObject("BombLocation");
            bomb.transform.SetParent(item.transform);
            // The bomb location and the smoke column are both direct children of the item, and the
            // smoke starts inactive.
            var smoke = new GameObject("SmokeColumn");
            smoke.transform.SetParent(item.transform);
            smoke.SetActive(false);
            // A count of 1 makes PrivateArray build one SmokeFXAndBombLocationPair that pairs the
            // bomb location with the smoke column. The lambda ignores the id it is given.
            Scenes.SetField(view, "_smokeFxAndBombLocation", PrivateArray(typeof(BsTargetItemView), "SmokeFXAndBombLocationPair", id => new object[] { "BombStrikeLocation", bomb, "SmokeColumnFx", smoke }, 1));
            return view;
        }

        /// <summary>
        /// An array of a private serializable class, one element per location, each element's
        /// fields given as name/value pairs.
        /// </summary>
        private static Array PrivateArray(Type owner, string typeName, Func<int, object[]> fields, int count = 0)
        {
            // Only non-public nested types are searched. A public or misspelled type name gives
            // null, and CreateInstance below then throws.
            Type type = owner.GetNestedType(typeName, BindingFlags.NonPublic);
            // Any positive count gives the single id 1, whatever its value. Zero, the default,
            // gives one element per MissionLocations id, 1 to 4.
            int[] ids = count > 0 ? new[] { 1 } : MissionLocations;
            Array array = Array.CreateInstance(type, ids.Length);
            for (int i = 0; i < ids.Length; i++)
            {
                // Passing true allows a non-public parameterless constructor.
                object element = Activator.CreateInstance(type, true);
                object[] values = fields(ids[i]);
                // values alternates field name and value (index 0 a name, 1 its value, 2 a name,
                // and so on), so its length must be even or values[f + 1] is out of range.
                // GetField without binding flags finds only public fields, so the nested type's
                // fields must be public.
                for (int f = 0; f < values.Length; f += 2)
                {
                    type.GetField((string)values[f]).SetValue(element, values[f + 1]);
                }

                array.SetValue(element, i);
            }

            return array;
        }

        private static void SetPrivate(object target, string field, object value)
        {
            // The field is searched on the object's runtime type with the Private flags. A missing
            // name gives null, and SetValue then throws.
            target.GetType().GetField(field, Private).SetValue(target, value);
        }
    }
}
