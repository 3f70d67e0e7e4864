/*
 * Shows the collections tutorial intro popup using a background image and a button image fetched
 * from URLs in the login response. The command is retained, locks input, listens for the popup's
 * close signal and shows a loader. It then fetches the two images one after the other through the
 * file cache. If both arrive, it shows the popup and stays retained until the close signal calls
 * Release. If either is missing, it logs the problem and releases at once. A rejected download
 * goes to OnFailed, and the overridden Release unlocks input and removes the close listener.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Popups;
using PirateKings.Framework.Services;
using PirateKings.Input;
using PirateKings.Managers.Caching;
using PirateKings.Utils;
using System;
using System.Collections;
using RSG;
using strange.extensions.command.impl;
using UnityEngine;

namespace PirateKings.Collections.Commands
{
    public class DisplayCollectionsTutorialIntroPopupCommand : Command
    {
        private const string POPUP_URL_PROBLEM = "Collections Tutorial Popup background or button image could not be retrieved - check popup's URL";

        [Inject]
        public ICoroutineService CoroutineService { get; set; }
        [Inject]
        public IFileCacheManager FileCacheManager { get; set; }
        [Inject]
        public IPopupManager PopupManager { get; set; }
        [Inject]
        public ILegacyInputManager InputManager { get; set; }
        [Inject]
        public TutorialIntroPopupClosedSignal TutorialIntroPopupClosedSignal { get; set; }

        private InputLockObject _inputLock;

        /// <summary>
        /// Filled only by the load callbacks when they report success; both must be non-null for
        /// the popup to be shown.
        /// </summary>
        private Sprite _popupBackgroundImage;
        private Sprite _popupButtonImage;

        private readonly string _popupBackgroundUrl;
        private readonly string _popupButtonUrl;
        
        private bool _forceContinueTutorial;

        /// <summary>
        /// The URLs are read when the command is constructed, not when it executes.
        /// </summary>
        public DisplayCollectionsTutorialIntroPopupCommand()
        {
            _popupBackgroundUrl = LoginResponseContainer.CollectionsTutorialPopupBgUrl;
            _popupButtonUrl = LoginResponseContainer.CollectionsTutorialPopupBtnUrl;
        }

        public override void Execute()
        {
            Retain();

            LockInput();
            // Listening starts before the popup can appear, so a close is not missed.
            SubscribeToEvents();

            PopupManager.ShowLoader();
            DownloadIntroPopupAssets()
                .Catch(OnFailed)
                .Done(OnSuccess);
        }

        private void SubscribeToEvents()
        {
            TutorialIntroPopupClosedSignal.AddListener(OnTutorialIntroPopupClose);
        }

        private void UnsubscribeFromEvents()
        {
            TutorialIntroPopupClosedSignal.RemoveListener(OnTutorialIntroPopupClose);
        }

        private IPromise<bool> DownloadIntroPopupAssets()
        {
            // With either URL empty, no download is attempted and the promise resolves false,
            // which leads to the logged-and-released path in OnSuccess.
            if (string.IsNullOrEmpty(_popupBackgroundUrl) || string.IsNullOrEmpty(_popupButtonUrl))
            {
                return Promise<bool>.Resolved(false);
            }

            Promise<bool> downloadComplete = new Promise<bool>();
            CoroutineService.StartCoroutine(TryDownloadIntroPopupAsset(_popupBackgroundUrl, _popupButtonUrl, downloadComplete));

            return downloadComplete;
        }

        private IEnumerator TryDownloadIntroPopupAsset(string popupBgUrl, string popupBtnUrl, Promise<bool> downloadComplete)
        {
            // Yielding on each inner coroutine makes the button fetch start only after the
            // background fetch completes; the promise is resolved only after both have finished.
            yield return CoroutineService.StartCoroutine(FileCacheManager.GetTexture(popupBgUrl, OnBackgroundImageLoaded));
            yield return CoroutineService.StartCoroutine(FileCacheManager.GetTexture(popupBtnUrl, OnButtonImageLoaded));

            bool assetsDownloadedSuccessfully = _popupBackgroundImage != null && _popupButtonImage != null;

            downloadComplete.SafeResolve(assetsDownloadedSuccessfully);
        }

        private void OnSuccess(bool assetsDownloadedSuccessfully)
        {
            PopupManager.HideLoader();
            if (assetsDownloadedSuccessfully)
            {
                CollectionsTutoriaIntroPopupVisualData popupVisualData = new CollectionsTutoriaIntroPopupVisualData(_popupBackgroundImage, _popupButtonImage);
                PopupManager.ShowPopup<CollectionsTutoriaIntroPopupVisualData>(PopupNamesType.CollectionTutorialIntro, popupVisualData);

                AnalyticsManager.SendCollectionsOnboardingIntroPopupEvent();
            }
            else
            {
                Debugger.Log(POPUP_URL_PROBLEM, Debugger.LogLevelType.Error ,LogEntryCategory.Collections);
                CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Collections, "LaunchCollectionsTutorialCommand.Exception", POPUP_URL_PROBLEM);
                // Without a popup there is no close signal to wait for, so the command is released
                // here.
                Release();
            }
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error ,LogEntryCategory.Collections);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Collections, "LaunchCollectionsTutorialCommand.Exception", exception.Message);
            UnsubscribeFromEvents();
            Fail();
        }

        private void LockInput()
        {
            _inputLock = InputManager.LockInput(new InputLockRequest(InputMode.None, "LaunchCollectionsTutorialCommand", "Launch Collections Tutorial Popup", false));
        }

        private void UnlockInput()
        {
            InputManager.UnlockInput(_inputLock);
        }

        private Sprite CreateSpriteFromTexture(Texture2D texture)
        {
            // The sprite covers the whole texture with its pivot at the centre. For example, a 512
            // by 256 texture gives the rect (0, 0) to (512, 256) and the pivot (0.5, 0.5).
            return Sprite.Create(texture, Rect.MinMaxRect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        private void OnBackgroundImageLoaded(Texture2D texture, bool success)
        {
            if (success)
            {
                _popupBackgroundImage = CreateSpriteFromTexture(texture);
            }
        }

        private void OnButtonImageLoaded(Texture2D texture, bool success)
        {
            if (success)
            {
                _popupButtonImage = CreateSpriteFromTexture(texture);
            }
        }

        /// <summary>
        /// Completes the command once the player closes the intro popup.
        /// </summary>
        private void OnTutorialIntroPopupClose()
        {
            Release();
        }

        /// <summary>
        /// Cleanup runs before base.Release, so the lock and the listener are dropped whenever the
        /// command is released.
        /// </summary>
        public override void Release()
        {
            UnlockInput();
            UnsubscribeFromEvents();
            base.Release();
        }
    }
}
