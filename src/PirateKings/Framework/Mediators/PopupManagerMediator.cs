/*
 * Routes popup-related signals into PopupManagerView. Listeners are added on register, and the
 * same delegates are removed on remove. Only one popup is open at a time: a new show request is
 * either dropped or closes the current popup first, depending on its data's PopupExistsBehaviour.
 * Every close, whether the popup is replaced or closed by name, hides the background and
 * dispatches PopupClosedSignal with the name that was open. Text messages that disable input hold
 * an input lock until the message's promise resolves.
 */
using MideRel;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Views;
using PirateKings.GUI.Darkbackground;
using PirateKings.Input;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Shows and closes the popups that PopupManager requests, following each popup data's
    /// exists behaviour and background, and drives the loader and the messages.
    /// </summary>
    public class PopupManagerMediator : Mediator
    {
        /// <summary>
        /// Label given to the input lock taken while a blocking text message is shown.
        /// </summary>
        private const string TEXT_MESSAGE_LOCK_NAME = "Text message";

        [Inject] public PopupManagerView View { get; set; }
        [Inject] public ShowPopupSignal ShowPopupSignal { get; set; }
        [Inject] public ClosePopupRequestSignal ClosePopupRequestSignal { get; set; }
        [Inject] public PopupClosedSignal PopupClosedSignal { get; set; }
        [Inject] public ShowLoaderSignal ShowLoaderSignal { get; set; }
        [Inject] public ShowTextMessageSignal ShowTextMessageSignal { get; set; }
        [Inject] public ShowConnectionErrorMessageSignal ShowConnectionErrorMessageSignal { get; set; }
        [Inject] public ShowBackgroundSignal ShowBackgroundSignal { get; set; }
        [Inject] public HideBackgroundSignal HideBackgroundSignal { get; set; }

        public override void OnRegister()
        {
            ShowPopupSignal.AddListener(OnShowPopup);
            ClosePopupRequestSignal.AddListener(OnClosePopupRequest);
            // View methods are added directly as listeners. Delegates compare equal by target and
            // method, which lets OnRemove remove them by passing the same method group.
            ShowLoaderSignal.AddListener(View.ShowLoader);
            ShowTextMessageSignal.AddListener(OnShowTextMessage);
            ShowConnectionErrorMessageSignal.AddListener(View.ShowConnectionErrorMessage);
            ShowBackgroundSignal.AddListener(OnShowBackground);
            HideBackgroundSignal.AddListener(View.HideBackground);
        }

        public override void OnRemove()
        {
            ShowPopupSignal.RemoveListener(OnShowPopup);
            ClosePopupRequestSignal.RemoveListener(OnClosePopupRequest);
            ShowLoaderSignal.RemoveListener(View.ShowLoader);
            ShowTextMessageSignal.RemoveListener(OnShowTextMessage);
            ShowConnectionErrorMessageSignal.RemoveListener(View.ShowConnectionErrorMessage);
            ShowBackgroundSignal.RemoveListener(OnShowBackground);
            HideBackgroundSignal.RemoveListener(View.HideBackground);
        }

        private void OnShowPopup(ShowPopupRequest request)
        {
            if (View.HasOpenPopup)
            {
                // Any other behaviour replaces the open popup. The open popup is closed, with its
                // PopupClosedSignal, before the new one is shown.
                if (request.PopupData.PopupExistsBehaviour == PopupExistsBehaviour.DontShowNew)
                {
                    return;
                }

                ClosePopup();
            }

            // The requested background is shown only when the view reports that the popup was
            // shown. A false result leaves the background as it was.
            if (View.ShowPopup(request.PopupName))
            {
                View.ShowBackground(request.PopupData.RequestedBackground, true);
            }
        }

        private void OnClosePopupRequest(PopupNamesType popupName)
        {
            // A close request for a popup that is not the open one is ignored, so a late request
            // cannot close a newer popup.
            if (View.HasOpenPopup && View.OpenPopupName == popupName)
            {
                ClosePopup();
            }
        }

        private void ClosePopup()
        {
            // The name is captured before the view closes the popup, so the signal carries the
            // name that was open.
            PopupNamesType popupName = View.OpenPopupName;
            View.ClosePopup();
            View.HideBackground();
            PopupClosedSignal.Dispatch(popupName);
        }

        private void OnShowBackground(StrangeUguiDarkBackgrounds.BackgroundType background, bool waitForPreviousBackgroundClose, bool isFxBackground)
        {
            View.ShowBackground(background, waitForPreviousBackgroundClose);
        }

        private void OnShowTextMessage(string message, bool disableInput, float showTime)
        {
            if (!disableInput)
            {
                View.ShowTextMessage(message, showTime);
                return;
            }

            // With input disabled, input is locked to InputMode.None under this lock's name. It is
            // unlocked in the continuation of the promise that ShowTextMessage returns.
            InputLockObject inputLock = JellyServiceLocator.InputManager.LockInput(new InputLockRequest(InputMode.None, TEXT_MESSAGE_LOCK_NAME, message));
            View.ShowTextMessage(message, showTime).Then(() => JellyServiceLocator.InputManager.UnlockInput(inputLock));
        }
    }
}
