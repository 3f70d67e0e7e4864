/*
 * Hosts the GDPR consent popup during preloading and relays its buttons as events.
 * DisplayGdprCompliancePopup instantiates the popup prefab under the parent transform, initializes
 * it with the preloader camera, subscribes to its close and agree buttons and raises
 * GdprPopupShow. Both buttons feed into GdprpopupCloseRequested with the popup's agreed flag and
 * compliance version, so listeners tell the two apart by the flag. CloseGdprPopup and OnDestroy
 * drop these subscriptions.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views
{
    public class PreloaderView : View
    {
        public event Action GdprPopupShow;
		public event Action<bool, string> GdprpopupCloseRequested;

        [SerializeField] private GameObject _gdprCompliancePopupPrefab = null;
        [SerializeField] private RectTransform _popupParentTransform = null;
        [SerializeField] private Camera _preloaderCamera = null;

        private GameObject _gdprPopupInstance;
        private GdprPopupView _gdprPopupView;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnsubscribeFromGdprPopupEvents(_gdprPopupView);
        }

        public void SetGdprPopupInputEnabled(bool isEnabled)
        {
            // Returns without doing anything before any popup has been displayed.
            if (_gdprPopupView == null)
            {
                return;
            }

            _gdprPopupView.SetInputEnabled(isEnabled);
        }

        public void DisplayGdprCompliancePopup(bool isPopupSkippable, string complianceVersion)
        {
            // Passing false for worldPositionStays keeps the prefab's local layout relative to the
            // parent transform.
            _gdprPopupInstance = Instantiate(_gdprCompliancePopupPrefab, _popupParentTransform, false);
            _gdprPopupView = _gdprPopupInstance.GetComponent<GdprPopupView>();
            _gdprPopupView.Initialize(isPopupSkippable, complianceVersion, _preloaderCamera);
            SubscribeToGdprPopupEvents(_gdprPopupView);
            GdprPopupShow.SafeInvoke();
        }

        public void CloseGdprPopup()
        {
            // Unsubscribing first means no button event from the popup reaches this view while the
            // popup is being destroyed.
            UnsubscribeFromGdprPopupEvents(_gdprPopupView);

            if(_gdprPopupView == null)
            {
                return;
            }

            // Destroys the view component first and then, separately, the instantiated GameObject
            // that holds it.
            Destroy(_gdprPopupView);

            if(_gdprPopupInstance == null)
            {
                return;
            }

            Destroy(_gdprPopupInstance);
        }

        private void SubscribeToGdprPopupEvents(GdprPopupView view)
        {
            if (view == null)
            {
                return;
            }

            // Removing before adding keeps a single handler per event if the same view is
            // subscribed twice.
            view.CloseButtonClicked -= OnGdprPopupCloseButtonClick;
            view.CloseButtonClicked += OnGdprPopupCloseButtonClick;

            view.AgreeButtonClicked -= OnGdprPopupAgreeButtonClick;
            view.AgreeButtonClicked += OnGdprPopupAgreeButtonClick;
        }

        private void UnsubscribeFromGdprPopupEvents(GdprPopupView view)
        {
            if (view == null)
            {
                return;
            }

            view.CloseButtonClicked -= OnGdprPopupCloseButtonClick;
            view.AgreeButtonClicked -= OnGdprPopupAgreeButtonClick;
        }

        private void OnGdprPopupCloseButtonClick(bool agreed, string complianceVersion)
        {
            GdprpopupCloseRequested.SafeInvoke(agreed, complianceVersion);
        }

        public void OnGdprPopupAgreeButtonClick(bool agreed, string complianceVersion)
        {
            GdprpopupCloseRequested.SafeInvoke(agreed, complianceVersion);
        }

        public void ShowSendingGdprComplianceErrorMessage()
        {
            _gdprPopupView.ShowSendingGdprComplianceErrorMessage();
        }
    }
}
