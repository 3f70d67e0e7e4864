/*
 * Adds feature views to the main gameplay object: quest items, the indicator bar, the powerup
 * bottles, the double hit view, the claim bar, and the gifts and friends screens. These screens
 * are installed as contents of the top wood bar. Most parts are built on inactive objects. Their
 * private fields are filled with Scenes.SetField or reflection and their buttons wired with
 * persistent listeners, and only then are they activated, so their components start with
 * references already in place. The store popup and the claim bar are not built from nothing: the
 * code finds existing children by name and regroups them, so the expected names must already be
 * present under those objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nortaria.TWeener;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Mediators;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.TopWoodBar;
using PirateKings.Assets.Scripts.Game.AnimationBehaviours.Powerups;
using PirateKings.Assets.Scripts.Game.Powerups;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Framework;
using PirateKings.Framework.Behaviours;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.PirateQuests;
using PirateKings.Framework.Views;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Framework.Views.Gifting;
using PirateKings.Framework.Views.Indicators;
using PirateKings.GUI.Popups;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScenes
    {
        /// <summary>
        /// The send screen has this many gift boxes. The five per-box arrays take this length, and
        /// each box's buttons pass its index from 0 to 2.
        /// </summary>
        private const int GiftBoxesCount = 3;

        /// <summary>
        /// The quest items, the indicator bar with its indicator prefabs, the powerups store popup's
        /// item template and the powerups' bottles, the double hit and the claim bar, and the gifts
        /// and friends screens as the top wood bar's Gifting and FriendsConnect contents.
        /// </summary>
        static partial void AddFeatureViews(GameObject gameplay)
        {
            // Each quest type gets its own inactive child, such as QuestKiller. The type is stored
            // before the object is activated, so the view already knows its type when it first
            // runs.
            foreach (PirateQuestType type in new[] { PirateQuestType.Killer, PirateQuestType.Robber, PirateQuestType.Other })
            {
                QuestItemView quest = Child(gameplay.transform, "Quest" + type, false).AddComponent<QuestItemView>();
                Scenes.SetField(quest, "_questType", type);
                quest.gameObject.SetActive(true);
            }

            AddIndicatorsBar(gameplay.transform);
            AddPowerupStoreItem();
            AddPowerupBottles(gameplay.GetComponent<GameplayContextView>().PowerupFxManager);
            DoubleHitPowerupView doubleHit = Child(gameplay.transform, "DoubleHitPowerup", false).AddComponent<DoubleHitPowerupView>();
            doubleHit.transform.Find("watchVideoButton").gameObject.AddComponent<Button>().onClick.AddPersistentListener(doubleHit.WatchVideoButtonClicked);
            doubleHit.gameObject.SetActive(true);
            AddClaimProgressBar(gameplay.transform);

            TopWoodBarView woodBar = gameplay.GetComponent<GameplayContextView>().TopWoodBarView;
            SetWoodBarContent(woodBar, TopWoodBarContentType.Gifting, BuildGifts(woodBar.transform));
            SetWoodBarContent(woodBar, TopWoodBarContentType.FriendsConnect, BuildFriendsConnect(woodBar.transform));
        }

        /// <summary>
        /// This differs from the other child helpers because it sets the active state first and
        /// parents with worldPositionStays false. The new object therefore keeps its local
        /// position, rotation and scale rather than being adjusted to hold its world pose.
        /// </summary>
        private static GameObject Child(Transform parent, string name, bool active = true)
        {
            var child = new GameObject(name);
            child.SetActive(active);
            child.transform.SetParent(parent, false);
            return child;
        }

        /// <summary>
        /// The bar's indicator prefabs wait under an inactive holder; the mediator places copies.
        /// </summary>
        private static void AddIndicatorsBar(Transform parent)
        {
            GameObject bar = Child(parent, "GameIndicators", false);
            bar.AddComponent<Animator>();
            GameIndicatorsView view = bar.AddComponent<GameIndicatorsView>();
            // IndicatorPrefabs is inactive, so the five templates under it never run in place,
            // even though each of them is active itself.
            Transform prefabs = Child(bar.transform, "IndicatorPrefabs", false).transform;
            Scenes.SetField(view, "_powerupsIndicatorPrefab", Child(prefabs, "PowerupsIndicator").AddComponent<PowerupsIndicatorView>().gameObject);
            Scenes.SetField(view, "_giftingIndicatorPrefab", Child(prefabs, "GiftingIndicator").AddComponent<GiftingIndicatorView>().gameObject);
            // The two bomb strike templates are plain named objects with no view component. The
            // other templates each carry their indicator view.
            Scenes.SetField(view, "_bombStrikeIndicatorPrefab", Child(prefabs, "BombStrikeIndicator"));
            Scenes.SetField(view, "_disabledBombStrikeIndicatorPrefab", Child(prefabs, "DisabledBombStrikeIndicator"));
            Scenes.SetField(view, "_missionsIndicatorPrefab", MissionsIndicatorPrefab(prefabs));
            bar.SetActive(true);
        }

        /// <summary>
        /// The store popup's item prefab waits under an inactive holder, its buy button wired.
        /// </summary>
        private static void AddPowerupStoreItem()
        {
            // The store popup is found as the child of the popup manager named by nameof, which is
            // the text PowerupsStore. The item template must already exist under it as itemPrefab.
            Transform store = Object.FindObjectOfType<PopupManagerView>().transform.Find(nameof(PopupNamesType.PowerupsStore));
            PowerupStoreItemView item = store.Find("itemPrefab").GetComponent<PowerupStoreItemView>();
            // Moving the item under a new inactive Templates holder keeps the template itself out
            // of view and inactive. Passing false keeps its local layout.
            item.transform.SetParent(Child(store, "Templates", false).transform, false);
            item.transform.Find("buyButton").gameObject.AddComponent<Button>().onClick.AddPersistentListener(item.BuyButtonClickedHandler);
        }

        /// <summary>
        /// The bottle models (prefabs) that the powerup effects fly to the wheel, one for each powerup on sale;
        /// the GoToWheel trigger plays a bottle's Prep, then its GoToWheel, each telling its end.
        /// </summary>
        private static void AddPowerupBottles(PowerupFxManager fx)
        {
            Transform models = Child(fx.transform, "BottleModels").transform;
            var bottles = new List<PowerupTypeToModel>();
            // One bottle is made for each of the four powerup types, named, for example,
            // CashMultiplierBottle. Each is recorded with its type so the effects manager can find
            // the model for a given powerup.
            foreach (PowerupType type in new[] { PowerupType.CashMultiplier, PowerupType.MinersSpeed, PowerupType.SpinCap, PowerupType.SpinRegeneration })
            {
                GameObject bottle = Child(models, type + "Bottle");
                Scenes.AsPrefab(bottle);
                Child(bottle.transform, "mesh").AddComponent<MeshRenderer>();
                Animator animator = bottle.AddComponent<Animator>();
                // The GoToWheel trigger enters Prep, which lasts 0.5. GoToWheel has no trigger and
                // is reached only through the Prep to GoToWheel transition, after which it runs
                // 1.5.
                Scenes.AddAnimatorState(animator, "GoToWheel", "Prep", 0.5f);
                Scenes.AddAnimatorState(animator, null, "GoToWheel", 1.5f);
                Scenes.AddAnimatorTransition(animator, "Prep", "GoToWheel");
                foreach (PowerupBottleAnimationState state in new[] { PowerupBottleAnimationState.Prep, PowerupBottleAnimationState.GoToWheel })
                {
                    var behaviour = ScriptableObject.CreateInstance<PowerupBottleAnimationBehaviour>();
                    Scenes.SetField(behaviour, "_state", state);
                    // The behaviour is attached to the state whose name is the enum's text, so the
                    // names Prep and GoToWheel used above must match these enum members exactly.
                    Scenes.AddStateBehaviour(animator, state.ToString(), behaviour);
                }
                bottle.AddComponent<Vector3Tween>();
                bottles.Add(new PowerupTypeToModel { Type = type, Model = bottle });
            }
            Scenes.SetField(fx, "_powerupTypeToModel", bottles.ToArray());
        }

        /// <summary>
        /// The claim bar with its parts under its layout root (the tweeners beside it) and its buttons; its animator starts
        /// hidden and follows is_visible, and its hiding of the purchase button lasts its clip.
        /// </summary>
        private static void AddClaimProgressBar(Transform parent)
        {
            // The bar stays inactive while its children are regrouped and its animator and buttons
            // are set, and it is activated at the end.
            ClaimProgressBarView bar = Child(parent, "ClaimProgressBar", false).AddComponent<ClaimProgressBarView>();
            Transform layoutRoot = bar.transform.Find("layoutRoot");
            // The children are first copied into an array because reparenting while enumerating
            // the transform would change the list being walked. Every child except layoutRoot and
            // the tweeners moves under layoutRoot.
            foreach (Transform part in bar.transform.Cast<Transform>().ToArray())
            {
                if (part != layoutRoot && part.GetComponent<ValueToTween>() == null)
                {
                    part.SetParent(layoutRoot, false);
                }
            }
            // For each prefix the gold amount and fill image move into the matching container; for
            // example, regularFillProgressImage ends up under regularProgressBarContainer. These
            // lookups work only because the loop above has already put them under layoutRoot.
            foreach (string prefix in new[] { "regular", "poweredUp" })
            {
                Transform container = layoutRoot.Find(prefix + "ProgressBarContainer");
                layoutRoot.Find(prefix + "CurrentGoldAmount").SetParent(container, false);
                layoutRoot.Find(prefix + "FillProgressImage").SetParent(container, false);
            }
            // This move must come before the purchase button's listener is wired, because that
            // lookup uses the path through purchasePowerupButtonContainer.
            layoutRoot.Find("purchasePowerupButton").SetParent(layoutRoot.Find("purchasePowerupButtonContainer"), false);

            Animator animator = bar.GetComponent<Animator>();
            Scenes.AddAnimatorState(animator, "hide_purchase_powerup_button", "HidePurchasePowerupButton", 0.5f);
            Scenes.AddStateBehaviour(animator, "HidePurchasePowerupButton", ScriptableObject.CreateInstance<BuyFasterMinersButtonHideEnd>());
            // Hidden and Shown have infinite length, so the animator leaves them only when
            // is_visible changes. Hidden is set as the default below, so the bar starts hidden.
            Scenes.AddAnimatorState(animator, null, "Hidden", float.PositiveInfinity);
            Scenes.AddAnimatorState(animator, null, "Shown", float.PositiveInfinity);
            Scenes.AddStateBehaviour(animator, "Hidden", ScriptableObject.CreateInstance<ClaimBarHiddenBehaviour>());
            Scenes.SetAnimatorDefaultState(animator, "Hidden");
            // The two transitions have no source state given and are chosen by the is_visible
            // value: true leads to Shown and false leads to Hidden.
            Scenes.AddAnimatorTransition(animator, null, "is_visible", true, "Shown");
            Scenes.AddAnimatorTransition(animator, null, "is_visible", false, "Hidden");

            layoutRoot.Find("claimButton").GetComponent<Button>().onClick.AddPersistentListener(bar.OnClaimButtonPressed);
            layoutRoot.Find("purchasePowerupButtonContainer/purchasePowerupButton").GetComponent<Button>().onClick.AddPersistentListener(bar.OnPurchasePowerupButtonClick);
            bar.gameObject.SetActive(true);
        }

        /// <summary>
        /// The gifts screen: the send content with its three gift boxes and their info buttons, and the
        /// claim content (shown first, so active in the scene) with its inactive row template.
        /// </summary>
        private static GameObject BuildGifts(Transform parent)
        {
            // The screen root is inactive, and the wood bar decides when to show it.
            GameObject gifts = Child(parent, "Gifts", false);
            GiftsView view = gifts.AddComponent<GiftsView>();

            // The send content stays inactive while the claim content below is created active.
            // This is how the claim side comes up first when the screen is shown.
            GameObject send = Child(gifts.transform, "SendGifts", false);
            SendGiftsView sendView = send.AddComponent<SendGiftsView>();
            var images = new Image[GiftBoxesCount];
            var titles = new TextMeshProUGUI[GiftBoxesCount];
            var descriptions = new TextMeshProUGUI[GiftBoxesCount];
            var animators = new Animator[GiftBoxesCount];
            var loadingIcons = new GameObject[GiftBoxesCount];
            for (int i = 0; i < GiftBoxesCount; i++)
            {
                Transform box = Child(send.transform, "GiftBox" + i).transform;
                images[i] = Child(box, "image").AddComponent<Image>();
                titles[i] = Child(box, "title").AddComponent<TextMeshProUGUI>();
                descriptions[i] = Child(box, "description").AddComponent<TextMeshProUGUI>();
                animators[i] = box.gameObject.AddComponent<Animator>();
                loadingIcons[i] = Child(box, "loadingIcon");
                // A for loop shares a single i across all passes, so lambdas that captured i would
                // all see 3 after the loop ends. Copying i into index gives box 0 the value 0, box
                // 1 the value 1, and box 2 the value 2.
                int index = i;
                Child(box, "button").AddComponent<Button>().onClick.AddPersistentListener(() => sendView.GoToSelectFriendsView(index));
                Child(box, "infoButton").AddComponent<Button>().onClick.AddPersistentListener(() => sendView.OnGiftBoxInfoClick(index));
            }
            // The five arrays are filled in box order, so the entry at each position in every
            // array belongs to the same gift box.
            Scenes.SetField(sendView, "_giftBoxImages", images);
            Scenes.SetField(sendView, "_giftBoxTitles", titles);
            Scenes.SetField(sendView, "_giftBoxDescriptions", descriptions);
            Scenes.SetField(sendView, "_giftBoxAnimators", animators);
            Scenes.SetField(sendView, "_loadingIcons", loadingIcons);
            send.transform.Find("sendButton").GetComponent<Button>().onClick.AddPersistentListener(sendView.OnSendGiftsButtonClick);
            send.transform.Find("selectAllButton").GetComponent<Button>().onClick.AddPersistentListener(sendView.OnSelectAllButtonClick);
            send.transform.Find("selectNoneButton").GetComponent<Button>().onClick.AddPersistentListener(sendView.OnSelectNoneButtonClick);

            GameObject claim = Child(gifts.transform, "ClaimGifts");
            ClaimGiftsView claimView = claim.AddComponent<ClaimGiftsView>();
            // The row template is inactive, so the claim view can copy it for each gift while the
            // template itself never shows.
            GameObject row = Child(claim.transform, "GiftRowTemplate", false);
            row.AddComponent<GiftForClaimView>();
            Scenes.SetField(claimView, "_giftItemPrefab", row);
            // All three state children of the template start hidden, so a copied row shows no
            // state until one is chosen for it.
            foreach (string state in new[] { "waitingForClaimView", "claimedView", "expiredView" })
            {
                row.transform.Find(state).gameObject.SetActive(false);
            }

            // Send is stored as the send content and claim as the collect content. This matches
            // which one is active first.
            Scenes.SetField(view, "_sendContent", send);
            Scenes.SetField(view, "_collectContent", claim);
            return gifts;
        }

        /// <summary>
        /// Builds the friends screen: an active MyMaties side with its add button and shield tab as
        /// the left content, and an inactive MatiesRequests side as the right content. The whole
        /// screen starts inactive.
        /// </summary>
        private static GameObject BuildFriendsConnect(Transform parent)
        {
            GameObject friends = Child(parent, "FriendsConnect", false);
            FriendsConnectView view = friends.AddComponent<FriendsConnectView>();
            GameObject maties = Child(friends.transform, "MyMaties");
            Scenes.SetField(view, "_leftContent", maties.AddComponent<MyMatiesView>().gameObject);
            AddMatiesView addMaties = Child(maties.transform, "AddMaties").AddComponent<AddMatiesView>();
            addMaties.gameObject.AddComponent<Button>().onClick.AddPersistentListener(addMaties.AddMatiesButtonClicked);
            Child(maties.transform, "SendFourthShieldTab").AddComponent<SendFourthShieldTabView>();
            Scenes.SetField(view, "_rightContent", Child(friends.transform, "MatiesRequests", false).AddComponent<MatiesRequestsView>().gameObject);
            return friends;
        }

        /// <summary>
        /// The bar holds its contents in TopWoodBarContentType order; slots no area filled get an
        /// empty content.
        /// </summary>
        private static void SetWoodBarContent(TopWoodBarView woodBar, TopWoodBarContentType type, GameObject content)
        {
            // The _contents array is read through reflection so that entries set by earlier calls
            // are kept and extended, not replaced.
            FieldInfo field = typeof(TopWoodBarView).GetField("_contents", BindingFlags.NonPublic | BindingFlags.Instance);
            // A null field is treated as an empty array. For example, with no contents yet and a
            // type whose value is 2, the array grows to length 3.
            var contents = (GameObject[])field.GetValue(woodBar) ?? new GameObject[0];
            if (contents.Length <= (int)type)
            {
                var larger = new GameObject[(int)type + 1];
                contents.CopyTo(larger, 0);
                contents = larger;
            }
            // Every other empty slot gets an inactive placeholder child named after its type, such
            // as the enum text followed by Content, so no index is left null. In the example
            // above, slots 0 and 1 get placeholders and slot 2 receives the content.
            for (int i = 0; i < contents.Length; i++)
            {
                if (contents[i] == null && i != (int)type)
                {
                    contents[i] = Child(woodBar.transform, ((TopWoodBarContentType)i) + "Content", false);
                }
            }
            contents[(int)type] = content;
            Scenes.SetField(woodBar, "_contents", contents);
        }
    }
}
