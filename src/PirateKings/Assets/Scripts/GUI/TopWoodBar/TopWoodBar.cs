/*
 * Controls the top wood bar as a thin layer over its injected view. Show picks a content, sets the
 * bar's icon and buttons from it and opens the view. The Close coroutine undoes this a frame
 * later. Every change of ViewState goes through one setter that also raises ViewStateChanged. The
 * view's button and ribbon clicks are re-raised as this class's own events.
 */
using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.TopWoodBar;

namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
    /// <summary>
    /// Opens and closes the top wood bar on its view with one content at a time, and passes on the
    /// clicks of its buttons and ribbon. A new Show replaces the content shown.
    /// </summary>
    public class TopWoodBar : ITopWoodBar
    {
        [Inject] public TopWoodBarView View { get; set; }

        public event Action<int> WoodbarButtonClicked;
        public event Action RibbonButtonClicked;
        public event Action<TopWoodBarViewState> ViewStateChanged;

        /// <summary>
        /// Starts Closed, so Close before any Show exits at once.
        /// </summary>
        public TopWoodBarViewState ViewState { get; private set; } = TopWoodBarViewState.Closed;

        public bool ShoudShowNoFriends
        {
            get { return JellyServiceLocator.FriendsManager.FriendsCount == 0; }
        }

        public bool IsOpen
        {
            get { return ViewState == TopWoodBarViewState.Opening || ViewState == TopWoodBarViewState.Open; }
        }

        public ShopTimer ShopTimer
        {
            get { return View.ShopTimer; }
        }

        public TopWoodBarContentType LastContentType { get; private set; }

        [PostConstruct]
        public void PostConstruct()
        {
            // Runs after injection, so View is set when the click handlers are attached.
            View.ButtonClicked += OnViewButtonClicked;
            View.RibbonClicked += OnViewRibbonClicked;
        }

        public void Show(TopWoodBarContentType contentType, string showTrigger = "", object data = null)
        {
            LastContentType = contentType;
            // Opening and Open are raised back to back in the same call, so listeners see both
            // states with no frame between them.
            SetViewState(TopWoodBarViewState.Opening);
            ITopWoodBarContent content = View.ShowContent(contentType);
            // If the view returns no content, null is passed for both the icon and the buttons.
            View.SetContentIcon(content == null ? null : content.TopWoodBarIcon);
            View.SetButtons(content == null ? null : content.Buttons);
            View.SetOpen(true);
            SetViewState(TopWoodBarViewState.Open);
        }

        /// <summary>
        /// The bar closes over one frame; closing a closed bar does nothing.
        /// </summary>
        public IEnumerator Close(string closeTrigger = "")
        {
            // Only an Opening or Open bar closes; Closing and Closed return without changes.
            if (!IsOpen)
            {
                yield break;
            }

            SetViewState(TopWoodBarViewState.Closing);
            // Listeners get Closing one frame before the contents are hidden. The caller must run
            // this as a coroutine for any of it to happen.
            yield return null;
            View.HideContents();
            View.SetOpen(false);
            SetViewState(TopWoodBarViewState.Closed);
        }

        public void SetRibbonState(TopWoodBarRibbonState state)
        {
            View.SetRibbonState(state);
        }

        public void SetAllToggleButtonsOff()
        {
            // Only the toggle buttons at indices 0 and 1 are reset.
            View.SetToggleButton(0, false);
            View.SetToggleButton(1, false);
        }

        public void SetToggleButton(int buttonIndex, bool isOn)
        {
            View.SetToggleButton(buttonIndex, isOn);
        }

        private void SetViewState(TopWoodBarViewState state)
        {
            ViewState = state;
            ViewStateChanged.SafeInvoke(state);
        }

        private void OnViewButtonClicked(int buttonIndex)
        {
            WoodbarButtonClicked.SafeInvoke(buttonIndex);
        }

        private void OnViewRibbonClicked()
        {
            RibbonButtonClicked.SafeInvoke();
        }
    }
}
