/*
 * Finds popups among its direct children by name and tracks only the last one shown. The text
 * message and the connection error each hide after a timer coroutine, and a new call replaces a
 * running one. The text message also returns a promise for its hiding. The effects camera is
 * registered once, when the gameplay context announces itself.
 */
using System.Collections;
using PirateKings.Framework.DataTypes;
using PirateKings.GUI.Darkbackground;
using RSG;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// Holds one popup under it for each popup name (a child named as the name), the dark
    /// backgrounds, the loader, the text message and the connection error message. One popup is
    /// open at a time.
    /// </summary>
    public class PopupManagerView : View
    {
        [SerializeField] private StrangeUguiDarkBackgrounds _backgrounds;
        [SerializeField] private GameObject _loader;
        [SerializeField] private GameObject _textMessage;
        [SerializeField] private TextMeshProUGUI _textMessageText;
        [SerializeField] private GameObject _connectionErrorMessage;
        [SerializeField] private TextMeshProUGUI _connectionErrorMessageText;
        /// <summary>
        /// Registered with the camera service as the PopupFx camera.
        /// </summary>
        [SerializeField] private Camera _popupFxCamera;

        /// <summary>
        /// ShowPopup overwrites this reference; ClosePopup deactivates only the popup it holds.
        /// </summary>
        private GameObject _openPopup;
        /// <summary>
        /// Belongs to the message now on screen and is resolved when that message hides or is
        /// replaced.
        /// </summary>
        private Promise _textMessageHidden;
        private Coroutine _textMessageRoutine;
        private Coroutine _connectionErrorRoutine;

        public bool HasOpenPopup
        {
            get { return _openPopup != null; }
        }

        public PopupNamesType OpenPopupName { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            // Hidden at start whatever state they were saved in.
            _loader.SetActive(false);
            _textMessage.SetActive(false);
            _connectionErrorMessage.SetActive(false);
            // OnDestroy removes this handler too, in case the event never fires.
            MideRel.JellyServiceLocator.GameplayStrangeContextInitialized += SetCameraToCameraService;
        }

        protected override void OnDestroy()
        {
            MideRel.JellyServiceLocator.GameplayStrangeContextInitialized -= SetCameraToCameraService;
            base.OnDestroy();
        }

        /// <summary>
        /// The popups' effects camera joins the gameplay's camera service once that exists.
        /// </summary>
        private void SetCameraToCameraService()
        {
            // A one-shot handler: it removes itself so the camera is registered only once.
            MideRel.JellyServiceLocator.GameplayStrangeContextInitialized -= SetCameraToCameraService;
            MideRel.JellyServiceLocator.GameCameraService.SetCameraOfType(_popupFxCamera, GameCameraType.PopupFx);
        }

        public bool ShowPopup(PopupNamesType popupName)
        {
            // Find without a path searches direct children only, and the enum's ToString gives the
            // member name, so the child must be named exactly like the member.
            Transform popup = transform.Find(popupName.ToString());
            if (popup == null)
            {
                Debug.LogWarning("PopupManagerView: no popup named " + popupName);
                // A missing popup changes no state.
                return false;
            }

            _openPopup = popup.gameObject;
            OpenPopupName = popupName;
            _openPopup.SetActive(true);
            return true;
        }

        public void ClosePopup()
        {
            // Must be called only while HasOpenPopup is true; OpenPopupName keeps the last name.
            GameObject popup = _openPopup;
            _openPopup = null;
            popup.SetActive(false);
        }

        public void ShowBackground(StrangeUguiDarkBackgrounds.BackgroundType background, bool waitForPreviousBackgroundClose)
        {
            _backgrounds.Show(background, waitForPreviousBackgroundClose);
        }

        public void HideBackground()
        {
            _backgrounds.Hide();
        }

        public void ShowLoader(bool show)
        {
            _loader.SetActive(show);
        }

        /// <summary>
        /// A new message replaces the shown one; the promise resolves when the message hides.
        /// </summary>
        public IPromise ShowTextMessage(string message, float showTime)
        {
            // The old timer is stopped so it can't hide the new message, and its promise is
            // resolved so its waiters still go on.
            if (_textMessageRoutine != null)
            {
                StopCoroutine(_textMessageRoutine);
                _textMessageHidden.Resolve();
            }

            Promise hidden = new Promise();
            // Stored before the coroutine starts, because HideTextMessageAfter resolves the
            // field's current promise.
            _textMessageHidden = hidden;
            _textMessageText.text = message;
            _textMessage.SetActive(true);
            _textMessageRoutine = StartCoroutine(HideTextMessageAfter(showTime));
            return hidden;
        }

        public void ShowConnectionErrorMessage(string message, float showTime)
        {
            // Stops the previous timer so it can't hide the new error early; this message has no
            // promise.
            if (_connectionErrorRoutine != null)
            {
                StopCoroutine(_connectionErrorRoutine);
            }

            _connectionErrorMessageText.text = message;
            _connectionErrorMessage.SetActive(true);
            _connectionErrorRoutine = StartCoroutine(HideConnectionErrorAfter(showTime));
        }

        private IEnumerator HideTextMessageAfter(float showTime)
        {
            // Scaled time, so the message stays while Time.timeScale is 0.
            yield return new WaitForSeconds(showTime);
            _textMessage.SetActive(false);
            // Cleared before resolving, so a continuation that shows another message at once
            // doesn't stop or resolve anything stale.
            _textMessageRoutine = null;
            _textMessageHidden.Resolve();
        }

        private IEnumerator HideConnectionErrorAfter(float showTime)
        {
            yield return new WaitForSeconds(showTime);
            _connectionErrorMessage.SetActive(false);
            _connectionErrorRoutine = null;
        }
    }
}
