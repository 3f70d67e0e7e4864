using System.Collections;
using PirateKings.Assets.Scripts.Extensions;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.GUI.Popups
{
    /// <summary>
    /// An action popup plays its Show and Hide states on its Animator; without a usable Animator
    /// it is only activated and deactivated. Each promise resolves when its state has ended.
    /// </summary>
    public abstract class AbstractActionPopup : MonoBehaviour
    {
        private const string SHOW_TRIGGER = "Show";
        private const string HIDE_TRIGGER = "Hide";

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        protected TextMeshProUGUI _messageText;

        public abstract ActionPopupType PopupType { get; }

        public void SetMainText(string text)
        {
            _messageText.text = text;
        }

        public IPromise Show()
        {
            gameObject.SetActive(true);
            return PlayState(SHOW_TRIGGER);
        }

        public IPromise Hide()
        {
            return PlayState(HIDE_TRIGGER).Then(() => gameObject.SetActive(false));
        }

        private IPromise PlayState(string stateName)
        {
            var promise = new Promise();

            if (!_animator.TrySetTrigger(stateName))
            {
                promise.Resolve();
                return promise;
            }

            StartCoroutine(WaitForStateEnd(stateName, promise));
            return promise;
        }

        private IEnumerator WaitForStateEnd(string stateName, Promise promise)
        {
            do
            {
                yield return null;
            }
            while (_animator.IsPlaying(stateName));

            promise.Resolve();
        }
    }
}
