/*
 * A plain MonoBehaviour popup whose closing takes two steps. PlayHideAnimation locks the claim
 * button and fires the Hide trigger. PopupHidden is raised either when the animator event
 * controller reports the end of the Hide state, or at once when the trigger can't be set. Hide
 * only deactivates the object, and Show re-enables the claim button that PlayHideAnimation left
 * locked. Init fills just the two labels.
 */
using System;
using Experiments.PirateKings.Animation;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// The pick-until-fail game's closing popup: the cash won and the player's balance, and the
    /// claim button. PopupHidden is raised when the hide animation ends.
    /// </summary>
    public class EasterMiniGameEndPopupView : MonoBehaviour
    {
        /// <summary>
        /// The trigger and the state share a name but are separate animator lookups: the trigger
        /// starts the hide, and the state is the one watched for its end.
        /// </summary>
        private const string HIDE_TRIGGER_NAME = "Hide";
        private const string HIDE_STATE_NAME = "Hide";
        /// <summary>
        /// N0 gives group separators and no decimals, for example 1234567 becomes 1,234,567 under
        /// an English culture.
        /// </summary>
        private const string CASH_FORMAT = "N0";

        [SerializeField]
        private Button _claimButton;

        [SerializeField]
        private TextMeshProUGUI _wonCashLabel;

        [SerializeField]
        private TextMeshProUGUI _cashBalanceLabel;

        [SerializeField]
        private Animator _animator;

        private AnimatorEventTriggersController _animatorEventController;

        public event Action ButtonClicked;
        public event Action PopupHidden;

        private void Awake()
        {
            _claimButton.onClick.AddListener(OnClaimButtonClicked);
            // Created here and disposed in OnDestroy; its single entry ties the Hide state to
            // OnHideAnimationEnd, with null as the middle argument.
            _animatorEventController = new AnimatorEventTriggersController(_animator, new[]
            {
                new AnimatorEventTriggerData(HIDE_STATE_NAME, null, OnHideAnimationEnd)
            });
        }

        private void OnDestroy()
        {
            // Null-conditional in case Awake never reached the assignment, leaving the field
            // unset.
            _animatorEventController?.Dispose();
        }

        public void Show()
        {
            // Re-enabled on every show because PlayHideAnimation leaves the button disabled.
            _claimButton.interactable = true;
            gameObject.SetActive(true);
        }

        public void Init(long currentCashBalance, MiniGamePickUntilFailData data)
        {
            // data is dereferenced at once, so it must not be null.
            _wonCashLabel.text = data.WonCash.ToString(CASH_FORMAT);
            _cashBalanceLabel.text = currentCashBalance.ToString(CASH_FORMAT);
        }

        public void PlayHideAnimation()
        {
            // Disabled before the trigger so that no second click reaches ButtonClicked while the
            // popup hides.
            _claimButton.interactable = false;
            // When TrySetTrigger reports failure, no animation will end, so PopupHidden is raised
            // immediately instead.
            if (!_animator.TrySetTrigger(HIDE_TRIGGER_NAME))
            {
                OnHideAnimationEnd();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnClaimButtonClicked()
        {
            ButtonClicked.SafeInvoke();
        }

        private void OnHideAnimationEnd()
        {
            PopupHidden.SafeInvoke();
        }
    }
}
