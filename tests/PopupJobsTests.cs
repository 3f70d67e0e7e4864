/*
 * Tests popup behaviour: the popup manager, queued action popups, text messages with their input
 * lock, and the back key. It works through the popup and gameplay contexts taken from the main
 * scene. BootIntoPopups must run first because it fills the fields the helpers read. MakeFriend
 * sets up a real friendship by approving a server-side request through the friends manager, which
 * gives the remove-friend popup someone to act on. Tests show popups through the manager or a
 * signal, click buttons or press Escape, step frames, then check active flags, server friend
 * lists, cash and the input mode.
 */
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using PirateKings.Assets.Scripts;
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.GUI.Popups.ElementsActionPopup;
using PirateKings.Input;
using PirateKings.Managers.Friends;
using TMPro;
using Web_Service.ServerObjects.DataObjects;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PopupJobsTests : GameTestBase
    {
        /// <summary>
        /// The three fields are null until BootIntoPopups runs.
        /// </summary>
        private BaseMvcsContext _popupContext;
        private BaseMvcsContext _gameplayContext;
        private PopupManagerView _manager;

        private IPopupManager BootIntoPopups()
        {
            BootIntoMainScene();
            _popupContext = (BaseMvcsContext)Object.FindObjectOfType<PopupContextView>().context;
            _gameplayContext = (BaseMvcsContext)Object.FindObjectOfType<GameplayContextView>().context;
            _manager = Object.FindObjectOfType<PopupManagerView>();
            return _popupContext.GetInstance<IPopupManager>();
        }

        private GameObject Popup(PopupNamesType name)
        {
            return _manager.transform.Find(name.ToString()).gameObject;
        }

        private InputMode CurrentInputMode
        {
            // Reads CurrentInputMode through the concrete LegacyInputManager, so this cast must
            // match what the context binds.
            get { return ((LegacyInputManager)_gameplayContext.GetInstance<ILegacyInputManager>()).CurrentInputMode; }
        }

        private static List<IconActionPopup> ShownActionPopups()
        {
            // Only runtime clones that are active count, so an inactive template in the scene is
            // not counted as shown.
            return Object.FindObjectsOfType<IconActionPopup>().Where(popup => popup.name.EndsWith("(Clone)") && popup.gameObject.activeSelf).ToList();
        }

        /// <summary>
        /// Another player asks to be the player's friend on the server; the player approves through the friends manager.
        /// </summary>
        private SimplePlayer MakeFriend(IFriendsManager friends, out Player friendOnServer)
        {
            // The player's own server record, found by the login key.
            Player me = Server.FindPlayer(LoginResponseContainer.LoginResponse.Key);
            friendOnServer = Server.AddPlayer();
            // The request is added straight to the server record, so the client only learns of it
            // through GetFriendRequests.
            me.FriendRequests.Add(friendOnServer);
            ICollection<FriendRequest> requests = null;
            friends.GetFriendRequests(received => requests = received);
            // Waits for the callback to deliver exactly one request, the one just added.
            Assert.True(Engine.RunUntil(() => requests != null && requests.Count == 1, 120));
            SimplePlayer friend = requests.Single().Player;
            bool? approved = null;
            friends.ApproveFriendRequest(friend, ok => approved = ok);
            Assert.True(Engine.RunUntil(() => approved == true, 120));
            // Approval must reach the server too, not only the local list.
            Assert.Contains(friendOnServer, me.Friends);
            return friend;
        }

        [Fact]
        public void YesOnTheRemoveFriendPopupRemovesTheFriendAndCloses()
        {
            IPopupManager popups = BootIntoPopups();
            IFriendsManager friends = _gameplayContext.GetInstance<IFriendsManager>();
            SimplePlayer friend = MakeFriend(friends, out Player friendOnServer);
            Player me = Server.FindPlayer(LoginResponseContainer.LoginResponse.Key);

            popups.ShowPopup(PopupNamesType.RemoveFriend, new RemoveFriendPopupData(new MyMatiesViewData(friend)));
            Engine.RunFrames(2);
            GameObject popup = Popup(PopupNamesType.RemoveFriend);
            Assert.Equal(friend.Name, popup.transform.Find("friendNameText").GetComponent<TextMeshProUGUI>().text);

            // The click hides the popup and drops the local friend count at once; the server
            // removal is awaited separately.
            popup.transform.Find("yesButton").GetComponent<Button>().onClick.Invoke();

            Assert.False(popup.activeSelf);
            Assert.Equal(0, friends.FriendsCount);
            Assert.True(Engine.RunUntil(() => !me.Friends.Contains(friendOnServer), 120));
            // Removal is checked on both sides of the friendship.
            Assert.DoesNotContain(me, friendOnServer.Friends);
        }

        [Fact]
        public void TheTutorialEndPopupFromTheWheelScreenClaimsTheRewardAndCloses()
        {
            BootIntoPopups();
            long cashBefore = ThePlayer.Cash;
            var queue = _gameplayContext.GetInstance<IWheelScreenActionsQueue>();

            queue.QueueAction(PirateKings.Assets.Scripts.Framework.Services.ScreenActionType.TutorialEnd);
            // Parameter1 of the spin result is the cash the spin paid, so the expected total adds
            // it to the tutorial reward.
            long slotCash = TapSpin().Parameter1;
            GameObject popup = Popup(PopupNamesType.TutorialEnd);
            Assert.True(Engine.RunUntil(() => popup.activeSelf, 120));
            Click(popup.transform, "claimButton");

            Assert.False(popup.activeSelf);
            Assert.True(Engine.RunUntil(() => ThePlayer.TutorialRewardClaimed, 120));
            Assert.Equal(cashBefore + slotCash + Player.TutorialReward, ThePlayer.Cash);
            // No exception may have been raised during the claim.
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ThePromoPopupsCallToActionClosesItAndOpensTheStore()
        {
            BootIntoPopups();
            var woodBar = _gameplayContext.GetInstance<PirateKings.Assets.Scripts.GUI.TopWoodBar.ITopWoodBar>();

            // A cash promo from the nav button; its action button should open the top bar on the
            // premium store.
            GUIManager.Instance.SendPromoDataReceivedSignal(new PromoPopupData { PremiumItemType = PirateKings.InAppType.Cash }, PromoPopupTriggerType.NavButton);
            GameObject popup = Popup(PopupNamesType.Promo);
            Assert.True(Engine.RunUntil(() => popup.activeSelf, 120));
            Click(popup.transform, "actionButton");

            Assert.False(popup.activeSelf);
            Assert.True(Engine.RunUntil(() => woodBar.IsOpen, 120));
            Assert.Equal(PirateKings.Assets.Scripts.GUI.TopWoodBar.TopWoodBarContentType.PremiumStore, woodBar.LastContentType);
        }

        [Fact]
        public void CancelAndTheBackKeyCloseTheRemoveFriendPopupAndKeepTheFriend()
        {
            IPopupManager popups = BootIntoPopups();
            IFriendsManager friends = _gameplayContext.GetInstance<IFriendsManager>();
            SimplePlayer friend = MakeFriend(friends, out Player friendOnServer);
            // Looked up before showing, since the popup object exists in the scene while hidden.
            GameObject popup = Popup(PopupNamesType.RemoveFriend);

            popups.ShowPopup(PopupNamesType.RemoveFriend, new RemoveFriendPopupData(new MyMatiesViewData(friend)));
            Engine.RunFrames(2);
            // Cancel must close the popup without removing the friend; the Escape path below has
            // to keep it as well.
            popup.transform.Find("cancelButton").GetComponent<Button>().onClick.Invoke();
            Assert.False(popup.activeSelf);

            popups.ShowPopup(PopupNamesType.RemoveFriend, new RemoveFriendPopupData(new MyMatiesViewData(friend)));
            Engine.RunFrames(2);
            Assert.True(popup.activeSelf);
            Engine.PressKey(KeyCode.Escape);
            Engine.RunFrames(2);
            Assert.False(popup.activeSelf);

            // After both closes, the friend is still present locally and on the server.
            Assert.Equal(1, friends.FriendsCount);
            Assert.Contains(friendOnServer, Server.FindPlayer(LoginResponseContainer.LoginResponse.Key).Friends);
        }

        [Fact]
        public void TheBackKeyClosesTheOpenPopup()
        {
            IPopupManager popups = BootIntoPopups();
            popups.ShowPopup(PopupNamesType.ExitApplication);
            Engine.RunFrames(2);
            Assert.True(Popup(PopupNamesType.ExitApplication).activeSelf);

            Engine.PressKey(KeyCode.Escape);
            Engine.RunFrames(2);

            Assert.False(Popup(PopupNamesType.ExitApplication).activeSelf);
            // Besides hiding the popup, the manager must report that nothing is open.
            Assert.False(_manager.HasOpenPopup);
        }

        [Fact]
        public void QueuedActionPopupsShowOneAfterTheOtherAndEachAutoHides()
        {
            BootIntoPopups();
            IActionPopupManager actionPopups = _popupContext.GetInstance<IActionPopupManager>();
            var calls = new List<string>();
            var bob = new SimplePlayer { Name = "Bob" };
            var ann = new SimplePlayer { Name = "Ann" };

            // Two StolenBy popups are queued; each callback runs when its popup hides.
            actionPopups.Show(new BaseActionPopupData(ActionQueueType.StolenBy, () => calls.Add("Bob"), bob, 1234));
            actionPopups.Show(new BaseActionPopupData(ActionQueueType.StolenBy, () => calls.Add("Ann"), ann, 99));
            Engine.RunFrames(60);

            // After 60 frames only Bob's popup shows, and its callback has not run yet.
            IconActionPopup first = ShownActionPopups().Single();
            Assert.Contains("Bob", first.transform.Find("messageText").GetComponent<TextMeshProUGUI>().text);
            Assert.Empty(calls);

            Assert.True(Engine.RunUntil(() => calls.Count == 1, 90));
            Assert.Equal("Bob", calls[0]);
            // One frame after Bob's callback, Ann's popup has replaced his.
            Engine.RunFrames(1);
            IconActionPopup second = ShownActionPopups().Single();
            Assert.Contains("Ann", second.transform.Find("messageText").GetComponent<TextMeshProUGUI>().text);

            Assert.True(Engine.RunUntil(() => calls.Count == 2, 150));
            // Callbacks ran in queue order, and afterwards no action popup is left shown.
            Assert.Equal(new[] { "Bob", "Ann" }, calls);
            Engine.RunFrames(1);
            Assert.Empty(ShownActionPopups());
        }

        [Fact]
        public void TheBackKeyGoesToTheOpenPopupFirstThenHidesTheActionPopup()
        {
            IPopupManager popups = BootIntoPopups();
            IActionPopupManager actionPopups = _popupContext.GetInstance<IActionPopupManager>();
            bool hidden = false;
            actionPopups.Show(new BaseActionPopupData(ActionQueueType.StolenBy, () => hidden = true, new SimplePlayer { Name = "Bob" }, 5));
            popups.ShowPopup(PopupNamesType.ExitApplication);
            Engine.RunFrames(2);

            // The first Escape goes to the open popup and leaves the action popup in place.
            Engine.PressKey(KeyCode.Escape);
            Engine.RunFrames(2);
            Assert.False(Popup(PopupNamesType.ExitApplication).activeSelf);
            Assert.False(hidden);

            // With no popup open, the second Escape hides the action popup and fires its callback.
            Engine.PressKey(KeyCode.Escape);
            Assert.True(Engine.RunUntil(() => hidden, 10));
        }

        [Fact]
        public void ATextMessageThatDisablesInputLocksItUntilItHides()
        {
            IPopupManager popups = BootIntoPopups();
            GameObject message = _manager.transform.Find("textMessage").gameObject;
            Assert.Equal(InputMode.All, CurrentInputMode);

            // The true argument locks input to None for as long as the message shows; hiding it
            // restores All.
            popups.ShowTextMessage("Wait", true, 1f);

            Assert.True(message.activeSelf);
            Assert.Equal(InputMode.None, CurrentInputMode);
            Assert.True(Engine.RunUntil(() => !message.activeSelf, 60));
            Assert.Equal(InputMode.All, CurrentInputMode);
        }

        [Fact]
        public void ANewTextMessageReplacesTheShownOneAndReleasesItsLock()
        {
            IPopupManager popups = BootIntoPopups();
            GameObject message = _manager.transform.Find("textMessage").gameObject;

            popups.ShowTextMessage("Wait", true, 30f);
            // Replacing the locking message releases its lock at once; the shorter duration of the
            // new message lets the hide come within the wait.
            popups.ShowTextMessage("Done", false, 1f);

            Assert.Equal(InputMode.All, CurrentInputMode);
            Assert.Equal("Done", _manager.transform.Find("textMessageText").GetComponent<TextMeshProUGUI>().text);
            Assert.True(Engine.RunUntil(() => !message.activeSelf, 60));
        }
    }
}
