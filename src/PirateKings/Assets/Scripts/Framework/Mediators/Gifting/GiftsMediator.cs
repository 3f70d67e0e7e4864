/*
 * Runs the gifts screen, whose pages are chosen by the top wood bar's toggle buttons. Enabling
 * subscribes to the bar and the gifting bus, opens on the Collect page and logs analytics.
 * Disabling unsubscribes and reports the screen as closed. Button ids are cast straight to
 * GiftsViewContentType, so the button order has to match the enum values. Each page change hides,
 * swaps and reshows the content while input is locked, and a gifts-sent event forces a return to
 * Collect.
 */
using System.Collections;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Gifts;
using MideRel;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Framework.Services;
using PirateKings.Game.Events;
using PirateKings.Input;
using PirateKings.Managers.Friends;
using PirateKings.Managers.Gifting;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Gifting
{
    public class GiftsMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public ITopWoodBar TopWoodBar { get; set; }

        [Inject]
        public GiftsView View { get; set; }

        [Inject]
        public IGiftingManager GiftingManager { get; set; }

        [Inject]
        public ILegacyInputManager InputManager { get; set; }

        [Inject]
        public AudioManager AudioManager { get; set; }

        [Inject]
        public IGiftingEventBus GiftingEventBus { get; set; }

        /// <summary>
        /// The page currently tracked as shown. A click on the button for this page is ignored.
        /// </summary>
        private GiftsViewContentType _giftsViewContentType;
        /// <summary>
        /// Lock handle taken by the running page switch and released when its show step completes.
        /// </summary>
        private InputLockObject _inputLock;

        public override void OnEnabled()
        {
            base.OnEnabled();
            SubscribeToTopWoodBarEvents();
            SubscribeToGiftingEventBus();
            ShowView();
            AnalyticsManager.LogGiftScreenOpen();
            AnalyticsManager.SetNumOfGiftableFriends(GiftingManager.GetAllFriends());
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnSubscribeFromTopWoodBarEvents();
            UnSubscribeFromGiftingEventBus();
            GiftingEventBus.ReportGiftsScreenClosed();
        }

        private void ShowView()
        {
            View.SetContent(GiftsViewContentType.Collect);
            StartCoroutine(View.ShowContent());
            // Highlights the Collect toggle by passing the enum value as the button index, keeping
            // the bar in step with the page set above.
            TopWoodBar.SetToggleButton((int) GiftsViewContentType.Collect, true);
            _giftsViewContentType = GiftsViewContentType.Collect;
        }

        private void SubscribeToTopWoodBarEvents()
        {
            TopWoodBar.WoodbarButtonClicked -= TopWoodBarButtonClicked;
            TopWoodBar.WoodbarButtonClicked += TopWoodBarButtonClicked;
        }

        private void TopWoodBarButtonClicked(int buttonId)
        {
            // The id is reinterpreted as a page; for example, button id 1 selects the enum member
            // whose value is 1. The tracked page is updated before the switch coroutine starts.
            GiftsViewContentType giftsViewContentType = (GiftsViewContentType) buttonId;
            if (_giftsViewContentType != giftsViewContentType)
            {
                _giftsViewContentType = giftsViewContentType;
                StartCoroutine(SwitchContent(giftsViewContentType));
            }
        }

        private IEnumerator SwitchContent(GiftsViewContentType contentType)
        {
            // Input is blocked from the start of the hide until ShowContent has finished, because
            // the unlock only runs after both yields.
            _inputLock = InputManager.LockInput(new InputLockRequest(InputMode.None, "Gifting Screen",
                                                                     "Gifting screen switch content"));
            AudioManager.PlayFX(AudioManager.SoundFXType.TopMenuChange);
            // Yielding the view's enumerator waits for the hide animation to finish before the
            // content is replaced.
            yield return View.HideContent();
            View.SetContent(contentType);
            yield return View.ShowContent();
            InputManager.UnlockInput(_inputLock);
        }

        private void OnGiftsSentAndShouldGoToClaimScreen()
        {
            // Unlike a bar click, this path switches even if Collect is already the tracked page.
            // It also sets the toggle itself, since no bar click set it.
            _giftsViewContentType = GiftsViewContentType.Collect;
            TopWoodBar.SetToggleButton((int) GiftsViewContentType.Collect, true);
            StartCoroutine(SwitchContent(_giftsViewContentType));
        }

        private void UnSubscribeFromTopWoodBarEvents()
        {
            TopWoodBar.WoodbarButtonClicked -= TopWoodBarButtonClicked;
        }

        private void SubscribeToGiftingEventBus()
        {
            // Added without a prior removal, so it relies on the removal in OnDisabled to avoid a
            // second handler on the next enable.
            GiftingEventBus.GiftsSentAndShouldGoToClaimScreen += OnGiftsSentAndShouldGoToClaimScreen;
        }

        private void UnSubscribeFromGiftingEventBus()
        {
            GiftingEventBus.GiftsSentAndShouldGoToClaimScreen -= OnGiftsSentAndShouldGoToClaimScreen;
        }
    }
}
