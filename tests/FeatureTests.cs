/*
 * Drives the game's features end to end: each test boots into the main scene, changes the player's
 * state through ThePlayer or Server, works the UI with clicks and toggle changes, and waits with
 * Engine.RunUntil for views or server state to follow. Small helpers find spawned view copies by
 * their "(Clone)" name suffix, read TextMeshPro texts and active flags by child path, and switch
 * wood-bar tabs. Restart reloads the game over the same player, so state set before it is what the
 * login sees, and _gameplay must be read again after it. WaitRealTime sleeps between checks for
 * cases that depend on the wall clock rather than on frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Mediators;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.FriendsConnect;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Assets.Scripts.Framework.Views.Missions;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.PremiumStore;
using PirateKings.Assets.Scripts.GUI.VirtualItemList;
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.PirateQuests;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Framework.Views.Gifting;
using PirateKings.Framework.Views.Indicators;
using PirateKings.Game.Events;
using PirateKings.GUI.Popups;
using PirateKings.Managers.Gifting;
using strange.extensions.context.impl;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Web_Service.ServerObjects.DataObjects;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class FeatureTests : GameTestBase
    {
        /// <summary>
        /// Gameplay context used for GetInstance lookups of signals, event buses and managers; Boot
        /// and Restart both set it, so that lookups go to the context of the scene that is
        /// currently loaded.
        /// </summary>
        private BaseMvcsContext _gameplay;

        private void Boot()
        {
            BootIntoMainScene();
            // The cast is needed because GetInstance is called on BaseMvcsContext, while the view
            // exposes its context more generally.
            _gameplay = (BaseMvcsContext)Object.FindObjectOfType<GameplayContextView>().context;
        }

        /// <summary>
        /// The game started again over the same player, as StartTests does.
        /// </summary>
        private void Restart()
        {
            StartTheGame();
            // The second argument bounds the wait; the assertion fails if the scene named Main is
            // not active by then.
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Main", 600));
            // Read again after the reload, because a reference from before the restart would point
            // at the previous scene's context.
            _gameplay = (BaseMvcsContext)Object.FindObjectOfType<GameplayContextView>().context;
        }

        private static T[] Clones<T>() where T : Component
        {
            // Unity appends "(Clone)" to instantiated objects, so this keeps only spawned copies
            // and leaves out prefab-placed or template objects of the same type.
            return Object.FindObjectsOfType<T>().Where(c => c.name.EndsWith("(Clone)")).ToArray();
        }

        private static T Placed<T>() where T : Component
        {
            T placed = null;
            // Waits until at least one copy exists; if several exist, whichever FindObjectsOfType
            // lists first is returned.
            Assert.True(Engine.RunUntil(() => (placed = Clones<T>().FirstOrDefault()) != null, 600));
            return placed;
        }

        private static string Text(Component view, string path)
        {
            // Transform.Find returns null for a wrong path, so a bad path throws a
            // NullReferenceException here rather than giving an empty text.
            return view.transform.Find(path).GetComponent<TextMeshProUGUI>().text;
        }

        private static bool Shown(Component view, string path)
        {
            // Uses activeSelf, so only the object's own flag counts; a child of a hidden parent
            // still reads as shown.
            return view.transform.Find(path).gameObject.activeSelf;
        }

        private static void WoodBarTab(string button)
        {
            // Switches tabs by setting the toggle's isOn, not by clicking; left and right are the
            // button names the tests use for the two tabs.
            Object.FindObjectOfType<GameplayContextView>().TopWoodBarView.transform.Find(button).GetComponent<Toggle>().isOn = true;
        }

        private static bool WaitRealTime(Func<bool> condition, int seconds)
        {
            // Each check sleeps 5 ms, and seconds × 200 checks give at least that many seconds of
            // real sleep; for example 5 seconds allows 1000 checks, or about 5 s of sleeping plus
            // frame time.
            return Engine.RunUntil(() => { Thread.Sleep(5); return condition(); }, seconds * 200);
        }

        /// <summary>
        /// New players ask to be friends; the player opens the requests tab and approves each one.
        /// </summary>
        private List<Player> BefriendThroughRequests(int count)
        {
            // Friends come back in the order they were added, so callers can index them against
            // the rows they click.
            var friends = new List<Player>();
            for (int i = 0; i < count; i++)
            {
                friends.Add(Server.AddPlayer());
                // All requests are queued before the friends screen opens, so the first load of
                // the requests tab lists them.
                ThePlayer.FriendRequests.Add(friends[i]);
            }
            _gameplay.GetInstance<OpenFriendsConnectSignal>().Dispatch("test");
            WoodBarTab("rightButton");
            for (int i = 0; i < count; i++)
            {
                VirtualListItemRowView<MatiesRequestViewData> row = null;
                string key = friends[i].SecretKey;
                // Matches by the requester's SecretKey rather than by position, because the list
                // may be in any order and rebuilds after each approval.
                Assert.True(Engine.RunUntil(() => (row = Clones<VirtualListItemRowView<MatiesRequestViewData>>().FirstOrDefault(r => r.Data.SimplePlayer.SecretKey == key)) != null, 600));
                Click(row, "leftButton");
                // Waits for the approved row to leave the list before the next approval, so the
                // next search cannot pick up a stale row.
                Assert.True(Engine.RunUntil(() => Clones<VirtualListItemRowView<MatiesRequestViewData>>().All(r => r.Data.SimplePlayer.SecretKey != key), 600));
            }
            return friends;
        }

        private static QuestItemView Quest(PirateQuestType type)
        {
            // Single throws if there is no view of that quest type or more than one, which also
            // checks that each type is shown exactly once.
            return Object.FindObjectsOfType<QuestItemView>().Single(view => view.QuestType == type);
        }

        [Fact]
        public void QuestsLoadAtLoginFollowTheServersProgressAndAreSkippedAndClaimed()
        {
            Boot();
            QuestItemView killer = Quest(PirateQuestType.Killer), robber = Quest(PirateQuestType.Robber);
            // Both counted quests start at 0 of a target of 3, while the Other quest shows no
            // progress text at all.
            Assert.True(Engine.RunUntil(() => Text(killer, "progressText") == "0/3" && Text(robber, "progressText") == "0/3", 600));
            Assert.Equal(string.Empty, Text(Quest(PirateQuestType.Other), "progressText"));
            Assert.False(Shown(killer, "claimButton"));

            // A skip the server refuses without a player state gives the buttons back.
            string session = ThePlayer.SessionToken;
            // A session token the server refuses makes the skip fail with no player state
            // returned; the test expects the skip button to become interactable again.
            ThePlayer.SessionToken = "expired";
            Click(robber, "skipButton");
            Assert.True(Engine.RunUntil(() => robber.transform.Find("skipButton").GetComponent<Button>().interactable, 600));
            // Restored before the real skip, so the next request is accepted.
            ThePlayer.SessionToken = session;

            // The server-side progress of the first quest is raised without any client action; the
            // test expects the skip's response to carry it to the killer view as 3/3.
            ThePlayer.Quests[0].QuestProgress = 3;
            string skipped = ThePlayer.Quests[1].QuestId;
            Click(robber, "skipButton");
            Assert.True(Engine.RunUntil(() => Text(robber, "progressText") == "0/4", 600));
            // A skip replaces the quest: a new id, and a target raised from 3 to 4.
            Assert.NotEqual(skipped, ThePlayer.Quests[1].QuestId);
            Assert.False(Shown(robber, "skipButton"));
            Assert.Equal("3/3", Text(killer, "progressText"));
            Assert.True(Shown(killer, "claimButton"));

            long cash = ThePlayer.Cash;
            Click(killer, "claimButton");
            Assert.True(Engine.RunUntil(() => Text(killer, "progressText") == "0/4", 600));
            // The claim is expected to pay 30000 cash and move the killer quest on to a fresh 0/4.
            Assert.Equal(cash + 30000, ThePlayer.Cash);
            Assert.False(Shown(killer, "claimButton"));
        }

        [Fact]
        public void TheGiftBadgeShowsAGiftNewAtLogin()
        {
            Boot();
            // The login's gift list comes back first: a list sent later would see the gift.
            WaitRealTime(() => false, 1);
            Assert.False(Shown(Placed<GiftingIndicatorView>(), "newGiftsBadge"));

            ThePlayer.Gifts.Add(Server.NewGift(Server.AddPlayer(), "Cash", 1000));
            // The gift is added on the server before the reload, so it is already waiting at
            // login.
            Restart();

            GiftingIndicatorView badge = Placed<GiftingIndicatorView>();
            Assert.True(WaitRealTime(() => Shown(badge, "newGiftsBadge"), 5));
        }

        [Fact]
        public void GiftsFromFriendsAreListedAndClaimedButAFourthShieldIsRefused()
        {
            Boot();
            Player friend = BefriendThroughRequests(1)[0];
            ThePlayer.Gifts.Add(Server.NewGift(friend, "Cash", 1000));
            ThePlayer.Gifts.Add(Server.NewGift(friend, "Shield", 1));
            // With shields already at the maximum, the shield gift should be refused and the
            // attempt reported through the event bus.
            ThePlayer.Shields = Player.MaxShields;
            long cash = ThePlayer.Cash;
            int refused = 0;
            _gameplay.GetInstance<IGiftingEventBus>().AttempToClaimForthShield += () => refused++;

            Click(Placed<GiftingIndicatorView>(), "button");
            GiftForClaimView[] rows = null;
            // One row per server gift; the rows are told apart by the type of their first
            // valuable, not by their position.
            Assert.True(Engine.RunUntil(() => (rows = Clones<GiftForClaimView>()).Length == 2, 600));
            GiftForClaimView cashRow = rows.Single(row => row.SourceGiftData.Valuables[0].Valuable == GiftValuableType.Cash);
            GiftForClaimView shieldRow = rows.Single(row => row.SourceGiftData.Valuables[0].Valuable == GiftValuableType.Shield);

            Click(cashRow, "claimButton");
            // Waiting for the server's gift count to drop to 1 makes sure the cash claim has
            // finished before the shield claim starts.
            Assert.True(Engine.RunUntil(() => ThePlayer.Gifts.Count == 1, 600));
            Click(shieldRow, "claimButton");
            // A refused claim leaves no state to wait for, so a fixed 30 frames gives it time to
            // run its course.
            Engine.RunFrames(30);

            Assert.Equal(cash + 1000, ThePlayer.Cash);
            Assert.Equal(1, refused);
            // The shield gift stays on the server unclaimed, and the player's shield count does
            // not change.
            Assert.Equal("Shield", (string)ThePlayer.Gifts.Single()["Valuables"][0]["Valuable"]);
            Assert.Equal(Player.MaxShields, ThePlayer.Shields);
        }

        [Fact]
        public void TheGiftsScreenShowsItsSendAndCollectTabsAndTheSendTabOpensTheSendContent()
        {
            Boot();
            Click(Placed<GiftingIndicatorView>(), "button");
            Transform woodBar = Object.FindObjectOfType<GameplayContextView>().TopWoodBarView.transform;
            // Waits for the tab button to be active in the hierarchy, because the wood bar may be
            // hidden while the gifts screen opens.
            Assert.True(Engine.RunUntil(() => woodBar.Find("leftButton").gameObject.activeInHierarchy, 600));
            Assert.Equal("Send", Text(woodBar, "leftButtonText"));
            Assert.Equal("Collect", Text(woodBar, "rightButtonText"));
            // The Collect tab on the right is selected when the screen opens.
            Assert.True(woodBar.Find("rightButton").GetComponent<Toggle>().isOn);

            WoodBarTab("leftButton");
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<SendGiftsView>() != null, 600));
        }

        [Fact]
        public void AGiftBoxIsSentToTheChosenFriendOnly()
        {
            Boot();
            List<Player> friends = BefriendThroughRequests(2);
            Click(Placed<GiftingIndicatorView>(), "button");
            WoodBarTab("leftButton");
            SendGiftsView send = null;
            Assert.True(Engine.RunUntil(() => (send = Object.FindObjectOfType<SendGiftsView>()) != null, 600));
            VirtualListItemRowView<GiftFriend>[] rows = null;
            // One row per friend; waiting for exactly 2 makes sure both friends made through
            // requests are listed.
            Assert.True(Engine.RunUntil(() => (rows = Clones<VirtualListItemRowView<GiftFriend>>()).Length == 2, 600));

            Animator box = send.transform.Find("GiftBox1").GetComponent<Animator>();
            Click(send, "GiftBox1/infoButton");
            // The info button sets the animator's IsInfoOpen flag, and a tap on the box itself
            // clears it again.
            Assert.True(box.GetBool("IsInfoOpen"));
            Click(send, "GiftBox1/button");
            Assert.False(box.GetBool("IsInfoOpen"));
            // Only the first friend is picked, by key, so the second friend must receive nothing.
            Click(rows.Single(row => row.Data.SecretKey == friends[0].SecretKey), "leftButton");
            Click(send, "sendButton");

            Assert.True(Engine.RunUntil(() => friends[0].Gifts.Count == 1, 600));
            // A GiftBox1 gift reaches the friend as a Spins valuable, and the sender's record of
            // recipients gains that friend.
            Assert.Equal("Spins", (string)friends[0].Gifts[0]["Valuables"][0]["Valuable"]);
            Assert.Empty(friends[1].Gifts);
            Assert.Contains(friends[0].SecretKey, ThePlayer.GiftsSentTo);
        }

        [Fact]
        public void OneTapOnARequestsApproveSendsOneApproval()
        {
            Boot();
            ThePlayer.FriendRequests.Add(Server.AddPlayer());
            _gameplay.GetInstance<OpenFriendsConnectSignal>().Dispatch("test");
            WoodBarTab("rightButton");
            VirtualListItemRowView<MatiesRequestViewData> row = null;
            Assert.True(Engine.RunUntil(() => (row = Clones<VirtualListItemRowView<MatiesRequestViewData>>().FirstOrDefault()) != null, 600));
            // Sixty frames let the tab's own loading requests finish first, so the count taken
            // next holds only requests caused by the tap.
            Engine.RunFrames(60);
            int requests = Server.RequestCount;

            Click(row, "leftButton");

            Assert.True(Engine.RunUntil(() => ThePlayer.Friends.Count == 1, 600));
            Engine.RunFrames(60);
            // Exactly two more requests are expected, so a tap that reached the server twice would
            // fail here.
            Assert.Equal(requests + 2, Server.RequestCount); // the approval, then the requests' refresh
        }

        [Fact]
        public void AnApprovedRequestMakesBothFriendsAndTheFriendIsListed()
        {
            Boot();
            Player friend = BefriendThroughRequests(1)[0];

            WoodBarTab("leftButton");
            MyMatiesView maties = null;
            Assert.True(Engine.RunUntil(() => (maties = Object.FindObjectOfType<MyMatiesView>()) != null, 600));

            // Approval is checked from both sides: the requester's friend list holds the player,
            // and the player's pending requests are empty.
            Assert.Contains(ThePlayer, friend.Friends);
            Assert.Empty(ThePlayer.FriendRequests);
            Assert.Equal("1", Text(maties, "friendsCountText"));
            // The friend's row shows "Pirate " followed by the friend's PublicId.
            Assert.Equal("Pirate " + friend.PublicId, Text(maties, "friendsList/content/rowPrefab(Clone)/text"));
        }

        [Fact]
        public void TheFriendsTabAddsMatiesAndSendsAFriendAFourthShield()
        {
            Boot();
            Player friend = BefriendThroughRequests(1)[0];
            // The friend starts with no shields, so a single sent shield shows up as exactly 1.
            friend.Shields = 0;
            WoodBarTab("leftButton");
            Transform tab = null;
            Assert.True(Engine.RunUntil(() => (tab = Object.FindObjectOfType<SendFourthShieldTabView>()?.transform) != null, 600));
            Transform popups = Object.FindObjectOfType<PopupManagerView>().transform;

            // The row's right button opens the SendFourthShield popup; two frames let it show
            // before its name text is read.
            Click(tab, "friendsList/content/rowPrefab(Clone)/rightButton");
            Engine.RunFrames(2);
            Assert.Equal("Pirate " + friend.PublicId, Text(popups, "SendFourthShield/friendNameText"));
            Click(popups, "SendFourthShield/sendButton");
            Assert.True(Engine.RunUntil(() => friend.Shields == 1, 600));

            // AddMaties is a sibling of the tab, so it is found through the tab's parent.
            Click(tab.parent, "AddMaties");
            Engine.RunFrames(2);
            Assert.True(Shown(popups, "InviteMaties"));
        }

        /// <summary>
        /// The powerups indicator's button opens the store popup.
        /// </summary>
        private static GameObject OpenStore()
        {
            Click(Placed<PowerupsIndicatorView>(), "button");
            // Returns the popup by name without waiting; callers check that it is active or wait
            // for its items themselves.
            return Object.FindObjectOfType<PopupManagerView>().transform.Find("PowerupsStore").gameObject;
        }

        private static PowerupStoreItemView StoreItem(PowerupType type)
        {
            PowerupStoreItemView item = null;
            // Waits for a spawned item whose PowerupType matches, because the items are built
            // after the popup opens.
            Assert.True(Engine.RunUntil(() => (item = Clones<PowerupStoreItemView>().FirstOrDefault(i => i.PowerupType == type)) != null, 600));
            return item;
        }

        [Fact]
        public void TheIndicatorOpensTheStoreWithTheTimedPowerupsAndTheirBuyButtons()
        {
            Boot();
            Assert.True(OpenStore().activeSelf);
            PowerupStoreItemView cashMultiplier = StoreItem(PowerupType.CashMultiplier);

            Assert.Equal("Cash multiplier", Text(cashMultiplier, "name"));
            Assert.Equal("Spin cap", Text(StoreItem(PowerupType.SpinCap), "name"));
            Assert.Equal("Spin regeneration", Text(StoreItem(PowerupType.SpinRegeneration), "name"));
            // Exactly three timed powerups are offered; the assertions above check each one's
            // display name.
            Assert.Equal(3, Clones<PowerupStoreItemView>().Length);
            Assert.True(Shown(cashMultiplier, "buyButton"));
            // A powerup that is not running shows its buy button and hides its timer.
            Assert.False(Shown(cashMultiplier, "timer"));
        }

        [Fact]
        public void ThePowerupAndPremiumStoresShowTheStoresPrices()
        {
            Boot();
            OpenStore();
            Assert.Equal("$0.01", Text(StoreItem(PowerupType.CashMultiplier), "price"));

            Click(Object.FindObjectOfType<GameplayContextView>().CashBarView, "buyButton");
            PremiumStoreItemView[] items = null;
            Assert.True(Engine.RunUntil(() => (items = Clones<PremiumStoreItemView>()).Length > 0, 600));
            // Every premium store item shows the same price as the powerup store, $0.01.
            Assert.All(items, item => Assert.Equal("$0.01", Text(item, "priceText")));
        }

        [Fact]
        public void APowerupPurchaseComesBackUnpaidAndActivatesNothing()
        {
            Boot();
            var ended = new List<bool>();
            // PurchaseEnded reports whether the purchase was paid; the flags are collected so that
            // both the count and the value can be checked.
            _gameplay.GetInstance<IPowerupsEventBus>().PurchaseEnded += (type, isPaid) => ended.Add(isPaid);
            OpenStore();
            PowerupStoreItemView cashMultiplier = StoreItem(PowerupType.CashMultiplier);

            Click(cashMultiplier, "buyButton");

            Assert.True(Engine.RunUntil(() => ended.Count == 1, 300));
            // With no paid purchase set up, the purchase ends unpaid: no end time is recorded on
            // the server and the buy button stays.
            Assert.False(ended[0]);
            Assert.False(ThePlayer.PowerupEndsAt.ContainsKey("CashMultiplier"));
            Assert.True(Shown(cashMultiplier, "buyButton"));
        }

        [Fact]
        public void APaidPowerupPurchaseIsVerifiedByTheServerStartsThePowerupAndBreaksItsBottleOnTheWheel()
        {
            Boot();
            var ended = new List<bool>();
            _gameplay.GetInstance<IPowerupsEventBus>().PurchaseEnded += (type, isPaid) => ended.Add(isPaid);
            // Marks the next purchase of this product id as paid, so the server verifies it and
            // starts the powerup.
            UnityEngine.Purchasing.StandInStore.SetNextPurchasePaid("com.game.powerup_CashMultiplier");
            OpenStore();

            Click(StoreItem(PowerupType.CashMultiplier), "buyButton");

            Assert.True(Engine.RunUntil(() => ended.Count == 1, 300));
            Assert.True(ended[0]);
            Transform fx = Object.FindObjectOfType<PowerupFxManager>().transform;
            GameObject bottle = GameObject.Find("CashMultiplierBottle(Clone)");
            Camera camera = fx.Find("FXCamera").GetComponent<Camera>();
            // The point at the middle of the FX camera's view, at the bottle's current distance
            // from the camera; the bottle is expected to fly exactly to this point.
            Vector3 centre = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, Vector3.Distance(camera.transform.position, bottle.transform.position)));
            Animator centrePiece = fx.Find("wheelCenterPieceAnimator").GetComponent<Animator>();
            Assert.True(ThePlayer.PowerupEndsAt.ContainsKey("CashMultiplier"));
            Assert.True(Engine.RunUntil(() => Text(Placed<PowerupsIndicatorView>(), "activeCountText") == "1", 300));
            Assert.True(Engine.RunUntil(() => bottle.transform.position == centre, 300));
            Assert.True(centrePiece.GetBool("IsVisible"));
            // A destroyed Unity object compares equal to null, so this waits for the bottle to be
            // destroyed after it reaches the wheel.
            Assert.True(Engine.RunUntil(() => bottle == null, 300));
            Assert.True(centrePiece.transform.Find("yellowBottleBreakParticles(Clone)").GetComponent<ParticleSystem>().isPlaying);
            // Checks that the whole animation sequence ran with no exceptions recorded by Engine.
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APowerupRunningAtLoginShowsOnTheIndicatorStoreAndSpinBarAndEndsOnItsTimer()
        {
            Boot();
            // The end time is taken from DateTime.UtcNow four seconds ahead, so the powerup is
            // still running at the next login and runs out soon after.
            ThePlayer.PowerupEndsAt["SpinCap"] = DateTime.UtcNow.AddSeconds(4);
            Restart();

            PowerupsIndicatorView indicator = Placed<PowerupsIndicatorView>();
            OpenStore();
            PowerupStoreItemView spinCap = StoreItem(PowerupType.SpinCap);
            Text spinBar = SpinBar.Instance.transform.Find("spinsText").GetComponent<Text>();
            // While Spin cap runs, the spin bar's cap reads 100, the store item shows its timer,
            // and the indicator counts one active powerup.
            Assert.True(Engine.RunUntil(() => Text(indicator, "activeCountText") == "1" && Shown(spinCap, "timer") && spinBar.text.EndsWith("/100"), 600));
            Assert.False(Shown(spinCap, "buyButton"));

            // The end is tied to the wall clock, so the wait sleeps real time; 8 seconds leave
            // room over the 4 seconds set above, after which the cap falls back to 50.
            Assert.True(WaitRealTime(() => Text(indicator, "activeCountText") == "0" && spinBar.text.EndsWith("/50"), 8));
            Assert.True(Shown(spinCap, "buyButton"));
            Assert.False(_gameplay.GetInstance<IPowerupManager>().IsPowerupActive(PowerupType.SpinCap));
        }

        [Fact]
        public void FasterMinersRunningAtLoginPowerUpTheClaimBar()
        {
            Boot();
            // Set on the server before the reload, so the login sees faster miners already active.
            ThePlayer.IsMinersSpeedActive = true;
            Restart();

            ClaimProgressBarView bar = Object.FindObjectOfType<ClaimProgressBarView>();
            Assert.True(Engine.RunUntil(() => Shown(bar, "layoutRoot/poweredUpProgressBarContainer"), 600));
            Assert.False(Shown(bar, "layoutRoot/regularProgressBarContainer"));
            Assert.Equal("x2", Text(bar, "layoutRoot/multiplierTmText"));
            // The rate reads $60,000/h, twice the regular $30,000/h shown in the next test, which
            // matches the x2 multiplier text.
            Assert.Equal("$60,000/h", Text(bar, "layoutRoot/goldRateText"));
        }

        [Fact]
        public void TheClaimBarShowsTheMineAndItsClaimPaysTheMinedCashIn()
        {
            Boot();
            // Backdating the last claim by the mine's full capacity in hours makes the mine full
            // at login.
            ThePlayer.LastMineClaimAt = DateTime.UtcNow.AddHours(-Player.MineCapacityInHours);
            Restart();

            ClaimProgressBarView bar = Object.FindObjectOfType<ClaimProgressBarView>();
            Assert.True(Engine.RunUntil(() => Shown(bar, "layoutRoot"), 600));
            Assert.Equal("$90,000", Text(bar, "layoutRoot/regularProgressBarContainer/regularCurrentGoldAmount"));
            Assert.Equal("$30,000/h", Text(bar, "layoutRoot/goldRateText"));
            // With the mine full, current gold and capacity both read $90,000, that is, three
            // hours at $30,000 an hour.
            Assert.Equal("$90,000", Text(bar, "layoutRoot/goldCapacityText"));
            long cash = ThePlayer.Cash;

            Click(bar, "layoutRoot/claimButton");

            Transform cashBar = Object.FindObjectOfType<GameplayContextView>().CashBarView.transform;
            // The expected text uses ToString("N0"), so it follows the current culture's digit
            // grouping.
            Assert.True(Engine.RunUntil(() => Text(cashBar, "topBarCash/cashText") == (cash + 90000).ToString("N0"), 600));
            Assert.Equal(cash + 90000, ThePlayer.Cash);
            Assert.False(Shown(bar, "layoutRoot/claimButton"));
            // After the claim the mine starts again from empty, so the fill drops to almost zero.
            Assert.True(Engine.RunUntil(() => bar.FillProgress < 0.01f, 600));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheIndicatorBarPlacesTheEnabledIndicatorsInOrder()
        {
            Boot();
            GameIndicatorsView bar = Object.FindObjectOfType<GameIndicatorsView>();
            // Waits for the fourth slot, since the test expects all four indicators to be placed
            // once it is filled.
            Assert.True(Engine.RunUntil(() => bar.ForthPlaceholder.childCount == 1, 600));

            Assert.NotNull(bar.FirstIconPlaceholder.GetChild(0).GetComponent<PowerupsIndicatorView>());
            Assert.NotNull(bar.SecondPlaceholder.GetChild(0).GetComponent<GiftingIndicatorView>());
            // The bomb strike slot is checked by object name rather than by view type.
            Assert.Equal("BombStrikeIndicator(Clone)", bar.ThirdPlaceholder.GetChild(0).name);
            Assert.NotNull(bar.ForthPlaceholder.GetChild(0).GetComponent<MissionsIndicatorView>());
        }

        private GameObject ShowEnterName()
        {
            // The popup manager belongs to the popup context, not to the gameplay context kept in
            // _gameplay.
            BaseMvcsContext popups = (BaseMvcsContext)Object.FindObjectOfType<PopupContextView>().context;
            popups.GetInstance<IPopupManager>().ShowPopup(PopupNamesType.AvatarEnterName);
            // Two frames let the popup show before it is looked up by name.
            Engine.RunFrames(2);
            return Object.FindObjectOfType<PopupManagerView>().transform.Find("AvatarEnterName").gameObject;
        }

        private static void Save(GameObject popup, string name)
        {
            popup.transform.Find("nameInputField").GetComponent<InputField>().text = name;
            // Invokes the button's onClick listeners directly, after setting the field's text, so
            // the saved name is exactly the one given.
            popup.transform.Find("saveButton").GetComponent<Button>().onClick.Invoke();
        }

        [Fact]
        public void AnEnteredNameIsTakenByTheServerAndThePopupCloses()
        {
            Boot();
            GameObject popup = ShowEnterName();
            Assert.True(popup.activeSelf);

            Save(popup, "Captain Kidd");

            Assert.True(Engine.RunUntil(() => !popup.activeSelf, 600));
            Assert.Equal("Captain Kidd", ThePlayer.Name);
            // The new name also reaches the cached login response, not only the server's player.
            Assert.Equal("Captain Kidd", LoginResponseContainer.LoginResponse.PlayerMetaData.Name);
        }

        [Fact]
        public void AShortOrTakenNameShowsWhyAndKeepsThePopupOpen()
        {
            Boot();
            // Another player takes the name first, so saving it must be refused by the server.
            Server.AddPlayer().Name = "Blackbeard";
            GameObject popup = ShowEnterName();
            TextMeshProUGUI error = popup.transform.Find("errorText").GetComponent<TextMeshProUGUI>();

            Save(popup, "Al");
            // Checked without waiting, so a two-letter name is expected to be rejected before any
            // request is sent.
            Assert.Equal(PirateKingStrings.ChangeName.NameRules, error.text);

            Save(popup, "Blackbeard");
            // Here the test has to wait, because the "already exists" message only comes back with
            // the server's reply.
            Assert.True(Engine.RunUntil(() => error.text == PirateKingStrings.ChangeName.NameAlreadyExists, 600));
            Assert.True(popup.activeSelf);
            // Neither refusal changes the player's name, which stays unset.
            Assert.Null(ThePlayer.Name);
        }
    }
}
