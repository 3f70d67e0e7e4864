/*
 * Checks the popup manager in the booted main scene. BootIntoPopups finds the popup context, the
 * manager view and the IPopupManager, and adds a listener that puts every closed popup's name into
 * _closed, so tests can check which popups closed and in what order. Tests then send requests,
 * step frames with Engine.RunFrames and check which children of the manager are active. Every
 * lookup goes by child name under the manager's transform, so renaming those objects breaks these
 * tests.
 */
using System.Collections.Generic;
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Views;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PopupTests : GameTestBase
    {
        private BaseMvcsContext _popupContext;
        private PopupManagerView _manager;
        /// <summary>
        /// Filled only by the PopupClosedSignal listener. xUnit builds a new test class instance
        /// for each test, so the list starts empty in every test.
        /// </summary>
        private readonly List<PopupNamesType> _closed = new List<PopupNamesType>();

        /// <summary>
        /// Must run before Popup or BackgroundShown, since both read _manager set here. The
        /// listener is added after the boot, so popups closed during the boot are not recorded.
        /// </summary>
        private IPopupManager BootIntoPopups()
        {
            BootIntoMainScene();
            _popupContext = (BaseMvcsContext)Object.FindObjectOfType<PopupContextView>().context;
            _manager = Object.FindObjectOfType<PopupManagerView>();
            _popupContext.GetInstance<PopupClosedSignal>().AddListener(_closed.Add);
            return _popupContext.GetInstance<IPopupManager>();
        }

        /// <summary>
        /// Children are named by the enum value's ToString, e.g. PopupNamesType.OutOfCashTheft is
        /// found as "OutOfCashTheft". Find returns null for an unknown name, so .gameObject then
        /// throws.
        /// </summary>
        private GameObject Popup(PopupNamesType name)
        {
            return _manager.transform.Find(name.ToString()).gameObject;
        }

        /// <summary>
        /// One background object is shared by all popups; the tests expect it active while any
        /// popup is open and inactive once none is.
        /// </summary>
        private bool BackgroundShown
        {
            get { return _manager.transform.Find("backgrounds/popupBackground").gameObject.activeSelf; }
        }

        [Fact]
        public void ARequestedPopupShowsItsDataOverItsBackgroundAndClosesOnItsButton()
        {
            IPopupManager popups = BootIntoPopups();
            var theft = new NewsItem { ByWhom = new SimplePlayer { Name = "Bob" }, StealData = new StealData { StolenAmount = 1234 } };

            // The data carries the whole news item, and only the start of the message is checked:
            // it must begin with the thief's name.
            popups.ShowPopup(PopupNamesType.OutOfCashTheft, new OutOfCashTheftPopupData(theft));
            Engine.RunFrames(2);

            GameObject popup = Popup(PopupNamesType.OutOfCashTheft);
            Assert.True(popup.activeSelf);
            Assert.True(BackgroundShown);
            Assert.StartsWith("Bob", popup.transform.Find("messageText").GetComponent<TextMeshProUGUI>().text);

            // Invoking onClick runs the button's listeners directly, with no simulated pointer
            // input.
            popup.transform.Find("okButton").GetComponent<Button>().onClick.Invoke();
            Engine.RunFrames(1);

            Assert.False(popup.activeSelf);
            Assert.False(BackgroundShown);
            Assert.Equal(new[] { PopupNamesType.OutOfCashTheft }, _closed);
        }

        [Fact]
        public void ASecondRequestIsDroppedOrReplacesTheOpenPopupAsItsDataSays()
        {
            IPopupManager popups = BootIntoPopups();

            // With no data, a second request made while a popup is open is dropped, as the next
            // asserts show.
            popups.ShowPopup(PopupNamesType.ExitApplication);
            popups.ShowPopup(PopupNamesType.NoFreeChestVideo);
            Engine.RunFrames(2);
            Assert.True(Popup(PopupNamesType.ExitApplication).activeSelf);
            Assert.False(Popup(PopupNamesType.NoFreeChestVideo).activeSelf);

            // ClosePrevousShowNew closes the open ExitApplication popup, which is recorded in
            // _closed, and then shows the new one. The background stays on.
            popups.ShowPopup(PopupNamesType.NoFreeChestVideo, new EmptyPopupData(PopupExistsBehaviour.ClosePrevousShowNew));
            Engine.RunFrames(2);
            Assert.False(Popup(PopupNamesType.ExitApplication).activeSelf);
            Assert.True(Popup(PopupNamesType.NoFreeChestVideo).activeSelf);
            Assert.True(BackgroundShown);
            Assert.Equal(new[] { PopupNamesType.ExitApplication }, _closed);

            // The back button handler reports it handled the press and closes the top popup at
            // once, since no frames run before the next asserts.
            Assert.True(_popupContext.GetInstance<AndroidInputManager>().OnBackButtonPressed());
            Assert.False(Popup(PopupNamesType.NoFreeChestVideo).activeSelf);
            Assert.Equal(new[] { PopupNamesType.ExitApplication, PopupNamesType.NoFreeChestVideo }, _closed);
        }

        [Fact]
        public void TheLoaderAndATextMessageShowAndHide()
        {
            IPopupManager popups = BootIntoPopups();
            GameObject loader = _manager.transform.Find("loader").gameObject;
            GameObject message = _manager.transform.Find("textMessage").gameObject;

            popups.ShowLoader();
            Assert.True(loader.activeSelf);
            popups.HideLoader();
            Assert.False(loader.activeSelf);

            // An empty text does not activate the message object.
            popups.ShowTextMessage("", false);
            Assert.False(message.activeSelf);
            popups.ShowTextMessage("Not enough cash", false, 1f);
            Assert.True(message.activeSelf);
            Assert.Equal("Not enough cash", _manager.transform.Find("textMessageText").GetComponent<TextMeshProUGUI>().text);
            // The message was given a duration of 1f, so it must hide by itself within 120 frames.
            Assert.True(Engine.RunUntil(() => !message.activeSelf, 120));
        }
    }
}
