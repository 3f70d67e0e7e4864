/*
 * Drives popups, dark backgrounds, the loader and text messages by dispatching injected signals;
 * the manager holds no views itself. ShowPopup rebinds the popup's data type in the cross-context
 * injection binder to the given data before dispatching, so whatever is injected with that type
 * receives this instance. A static flag records whether a popup is open and is shared by every
 * instance.
 */
#region Using Directives

using System;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Signals.Popups;
using PirateKings.GUI.Darkbackground;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

#endregion

namespace PirateKings.Framework.Services
{
    public class PopupManager : IPopupManager
    {
        [Construct]
        public PopupManager(
            ICrossContextInjectionBinder injectionBinder,
            IMediationBinder mediationBinder)
        {
            InjectionBinder = injectionBinder;
            MediationBinder = mediationBinder;
        }

        #region Properties

        /// <summary>
        /// A single flag, not a count: any close request clears it even if another popup was shown
        /// after.
        /// </summary>
        public static bool IsPopupOpened { get; set; }

        public PopupNamesType LastOpenedPopup { get; private set; }

        private ICrossContextInjectionBinder InjectionBinder { get; set; }

        private IMediationBinder MediationBinder { get; set; }

        [Inject]
        public ShowPopupSignal ShowPopupSignal { get; set; }

        [Inject]
        public PopupClosedSignal PopupClosedSignal { get; set; }

        [Inject]
        public ShowLoaderSignal ShowLoaderSignal { get; set; }

        [Inject]
        public ShowBackgroundSignal ShowBackgroundSignal { get; set; }

        [Inject]
        public HideBackgroundSignal HideBackgroundSignal { get; set; }

        [Inject]
        public BackgroundClickedSignal BackgroundClickedSignal { get; set; }

        [Inject]
        public ClosePopupRequestSignal ClosePopupRequest { get; set; }

        [Inject]
        public ShowTextMessageSignal ShowTextMessageSignal { get; set; }

        [Inject]
        public ShowConnectionErrorMessageSignal ShowConnectionErrorMessageSignal { get; set; }

        #endregion Properties

        #region Public

        /// <summary>
        /// Null data throws before any state changes. Unbinding first lets the new binding replace
        /// an earlier one, so when two popups share a data type, the later data is what gets
        /// injected. The signal is dispatched last so the binding exists when handlers run.
        /// </summary>
        public void ShowPopup<T>(PopupNamesType popupName, T popupData) where T : PopupData
        {
            if (popupData == null)
            {
                throw new ArgumentNullException("PopupData can't be null");
            }

            IsPopupOpened = true;
            LastOpenedPopup = popupName;
            popupData.SetPopupName(popupName);
            var request = new ShowPopupRequest(popupName, popupData);

            InjectionBinder.Unbind<T>();
            InjectionBinder.Bind<T>().ToValue(popupData).CrossContext();
            ShowPopupSignal.Dispatch(request);
        }

        /// <summary>
        /// Goes through the generic overload, so EmptyPopupData is what gets bound and injected.
        /// </summary>
        public void ShowPopup(PopupNamesType popupName)
        {
            var emptyPopupData = new EmptyPopupData();
            ShowPopup(popupName, emptyPopupData);
        }

        /// <summary>
        /// The flag is cleared after dispatch, whichever popup is named and whether or not it was
        /// open.
        /// </summary>
        public void RequestPopupClose(PopupNamesType popupName)
        {
            ClosePopupRequest.Dispatch(popupName);
            IsPopupOpened = false;
        }

        public void ShowBackground(
            StrangeUguiDarkBackgrounds.BackgroundType backgroundName,
            bool waitForPreviousBackgroundClose = true,
            bool isFxBackground = false)
        {
            ShowBackgroundSignal.Dispatch(backgroundName, waitForPreviousBackgroundClose, isFxBackground);
        }

        public void HideBackground()
        {
            HideBackgroundSignal.Dispatch();
        }

        /// <summary>
        /// The loader uses one signal, with true to show it and false to hide it.
        /// </summary>
        public void ShowLoader()
        {
            ShowLoaderSignal.Dispatch(true);
        }

        public void HideLoader()
        {
            ShowLoaderSignal.Dispatch(false);
        }

        /// <summary>
        /// A null or empty message is dropped without dispatching anything.
        /// </summary>
        public void ShowTextMessage(string message, bool disableInput, float showTime = 2)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            ShowTextMessageSignal.Dispatch(message, disableInput, showTime);
        }

        /// <summary>
        /// A null or empty message is dropped, as in ShowTextMessage.
        /// </summary>
        public void ShowConnectionErrorMessage(string message, float showTime = 2)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            ShowConnectionErrorMessageSignal.Dispatch(message, showTime);
        }

        #endregion Public
    }
}
