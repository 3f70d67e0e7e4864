/*
 * Drives the gold claim bar: its slide in and out, two progress bar variants, the claim and
 * purchase buttons, and the tweened fill and gold amount. Visibility is an Animator bool, and
 * state machine behaviours hooked in Awake activate the layout root when the hidden state is left
 * and deactivate it when that state is entered. A powered-up flag, set by the two
 * Turn…ProgressBarOn methods, decides which bar's fill image and amount text receive writes.
 * Button presses and slide transitions are raised as events for whatever handles this view.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.Behaviours;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Utils;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.GUI.Popups
{
	[RequireComponent(typeof (Animator))]
	public class ClaimProgressBarView : View
	{
		public event Action BeforeShow;
		public event Action BeforeHide;
		public event Action ClaimButtonPressed;
		public event Action PurchasePowerupButtonClicked;

		#region Animations

		/// <summary>
		/// These Animator parameter and state names must match the controller on this object's
		/// Animator. Play uses the two state names on layer 0.
		/// </summary>
		private const string IS_CLAIM_PROGRESS_BAR_VISIBLE_VARIABLE_NAME = "is_visible";
		private const string IS_POWERUP_ACTIVE_VARIABLE_NAME = "is_powerup_active";
		private const string HIDE_PURCHASE_POWERUP_BUTTON_TRIGGER_NAME = "hide_purchase_powerup_button";
		private const string CLAIM_BUTTON_CLAIM_SATE_ANIMATION_NAME = "ClaimStateAnim";
		private const string CLAIM_BUTTON_DEFAULT_STATE_ANIMATION_NAME = "Normal";

		#endregion

		#region Serialized Fields
		[SerializeField] private GameObject _regularProgressBarContainer;
		[SerializeField] private TMPro.TextMeshProUGUI _regularCurrentGoldAmount;
		[SerializeField] private Image _regularFillProgressImage;

		[SerializeField] private GameObject _purchasePowerupButtonContainer;
		[SerializeField] private Button _purchasePowerupButton;
		[SerializeField] private Sprite _emptyPurchaseButtonSprite;
		[SerializeField] private ParticleSystem _purchaseButtonBecameEmptyParticles;

		[SerializeField] private TMPro.TextMeshProUGUI _multiplierTmText;

		[SerializeField] private GameObject _poweredUpProgressBarContainer;
		[SerializeField] private TMPro.TextMeshProUGUI _poweredUpCurrentGoldAmount;
		[SerializeField] private Image _poweredUpFillProgressImage;

		[SerializeField] private TMPro.TextMeshProUGUI _goldRateText;
		[SerializeField] private TMPro.TextMeshProUGUI _goldCapacityText;

		[SerializeField] private Button _claimButton;
		[SerializeField] private GameObject _disabeldClaimButton;
		[SerializeField] private Animator _claimButtonAnimator;
		[SerializeField] private GameObject _tutorialHandGameObject;

		[SerializeField] private ValueToTween _goldFillProgressTweener;
		[SerializeField] private ValueToTween _currentGoldAmountTweener;

		[SerializeField] private GameObject _layoutRoot;
		
		/// <summary>
		/// Duration in seconds of the claim sequence. This class does not use it itself; it is only
		/// exposed through ClaimAnimationTime.
		/// </summary>
		[SerializeField] private float _claimAnimationTime = 2f;

		[SerializeField] private ParticleSystem _pickAxeExplosionParticles;
		#endregion

		#region Private Fields
		private TweenWrapper _goldAmountTweenWrapper;
		private Animator _claimBarAnimator;

		private RectTransform _claimButtonRectTransform;
		private bool _isInPoweredUpMode;
		/// <summary>
		/// Set by HidePurchaseButtonWithAnimation and invoked when the animator reports that the
		/// purchase button is hidden.
		/// </summary>
		private Action _purchaseButtonHideEndCallback;
		#endregion

		#region Abstract View Methods Implementation

		protected override void Awake()
		{
			base.Awake();
			_claimBarAnimator = GetComponent<Animator>();

			// GetBehaviour returns the behaviour instance attached to the animator's controller.
			// Its enter and exit events keep the layout root's active state in step with the
			// hidden animation state.
			var hideBehaviour = _claimBarAnimator.GetBehaviour<ClaimBarHiddenBehaviour>();
			hideBehaviour.StateEntered += OnClaimBarSlideDown;
			hideBehaviour.StateExited += BeforeClaimBarSlideUp;

			var buyFasterMinersButtonHideEndBehaviour = _claimBarAnimator.GetBehaviour<BuyFasterMinersButtonHideEnd>();
			buyFasterMinersButtonHideEndBehaviour.ButtonIsHidden -= OnPurchaseButtonBecameHidden;
			buyFasterMinersButtonHideEndBehaviour.ButtonIsHidden += OnPurchaseButtonBecameHidden;

			_claimButtonRectTransform = _claimButton.GetComponent<RectTransform>();

			_goldFillProgressTweener.OnValueChanged += OnGoldFillProgressTweenerValueChanged;
			_goldFillProgressTweener.OnTweenComplete += OnGoldFillProgressTweenerComplete;

			// The wrapper receives a setter, so tweened gold values are written through
			// SetCurrentGoldAmountTweenerValue.
			_goldAmountTweenWrapper = new TweenWrapper(_currentGoldAmountTweener, SetCurrentGoldAmountTweenerValue);

			// The bar starts hidden, and the layout root turns on only when the animator exits the
			// hidden state.
			HideClaimBar();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			var claimBarHiddenBehaviour = _claimBarAnimator.GetBehaviour<ClaimBarHiddenBehaviour>();
			if (claimBarHiddenBehaviour != null)
			{
				claimBarHiddenBehaviour.StateEntered -= OnClaimBarSlideDown;
				claimBarHiddenBehaviour.StateExited -= BeforeClaimBarSlideUp;
			}

			var buyFasterMinersButtonHideEndBehaviour = _claimBarAnimator.GetBehaviour<BuyFasterMinersButtonHideEnd>();
			if (buyFasterMinersButtonHideEndBehaviour != null)
			{
				buyFasterMinersButtonHideEndBehaviour.ButtonIsHidden -= OnPurchaseButtonBecameHidden;
			}

			_goldFillProgressTweener.OnValueChanged -= OnGoldFillProgressTweenerValueChanged;
			_goldFillProgressTweener.OnTweenComplete -= OnGoldFillProgressTweenerComplete;

			// Undoes each subscription made in Awake.
			_goldAmountTweenWrapper.UnregisterEvents();
		}

		#endregion

		#region Public View API

		public void SetMultiplierText(float multiplier)
		{
			// For example, 2 becomes "x2" and 1.5 becomes "x1.5", using the current culture's
			// decimal separator.
			_multiplierTmText.text = string.Format("x{0}", multiplier);
		}

		public void SwitchPurchaseButtonToEmpty()
		{
			_purchaseButtonBecameEmptyParticles.gameObject.SetActive(true);
			_purchasePowerupButton.image.sprite = _emptyPurchaseButtonSprite;
		}

		private void HideClaimBar()
		{
			_layoutRoot.SetActive(false);
		}

		private void ShowClaimBar()
		{
			_layoutRoot.SetActive(true);
		}

		public void TurnHandAnimationOn()
		{
			_tutorialHandGameObject.SetActive(true);
		}

		public void TurnHandAnimationOff()
		{
			_tutorialHandGameObject.SetActive(false);
		}

		/// <summary>
		/// Writes to whichever bar the current mode selects. The value is an Image.fillAmount, from
		/// 0 to 1.
		/// </summary>
		public void SetGoldProgressPercentage(float percentage)
		{
			CurrentFillProgressImage.fillAmount = percentage;
		}

		public void UpdateClaimButtonState(float percentage)
		{
			// At or above 1 the claim-state animation plays, for example at 1.0 or 1.2. A value of
			// 0.99 keeps the Normal state.
			bool is100Percent = percentage >= 1f;

			if (is100Percent)
			{
				_claimButtonAnimator.Play(CLAIM_BUTTON_CLAIM_SATE_ANIMATION_NAME, 0);
			}
			else
			{
				_claimButtonAnimator.Play(CLAIM_BUTTON_DEFAULT_STATE_ANIMATION_NAME, 0);
			}
		}

		public void SetCurrentGoldAmount(string currentGoldAmount)
		{
			CurrentGoldAmountTmText.text = currentGoldAmount;
		}

		public void SetGoldRate(string goldRate)
		{
			_goldRateText.text = goldRate;
		}

		public void SetGoldCapacity(string goldCapacity)
		{
			_goldCapacityText.text = goldCapacity;
		}

		/// <summary>
		/// Swaps the real button with the separate disabled object. SetClaimButtonInterractable
		/// instead keeps the real button shown and only toggles its interactable flag.
		/// </summary>
		public void EnableClaimButton()
		{
			_claimButton.gameObject.SetActive(true);
			_disabeldClaimButton.gameObject.SetActive(false);
		}

		public void DisableClaimButton()
		{
			_claimButton.gameObject.SetActive(false);
			_disabeldClaimButton.gameObject.SetActive(true);
		}
		
		public void SetClaimButtonInterractable(bool interractable)
		{
			_claimButton.interactable = interractable;
		}

		public void SlideDown()
		{
			// Once the bool has been cleared, a second call does nothing, so BeforeHide fires only
			// once even while the slide animation is still playing.
			if (IsVisible)
			{
				BeforeHide.SafeInvoke();

				_claimBarAnimator.TrySetBool(IS_CLAIM_PROGRESS_BAR_VISIBLE_VARIABLE_NAME, false);
			}
		}

		public void SlideUp()
		{
			// If visibility has already been requested, neither BeforeShow nor the animator change
			// happens.
			if (IsVisible)
			{
				return;
			}

			BeforeShow.SafeInvoke();

			_claimBarAnimator.TrySetBool(IS_CLAIM_PROGRESS_BAR_VISIBLE_VARIABLE_NAME, true);
		}

		public void OnClaimButtonPressed()
		{
			ClaimButtonPressed.SafeInvoke();
		}

		public void ShowClaimSuccessAnimation(float animationTime)
		{
			// Tweens from the current fill down to empty over animationTime. Each step comes back
			// through OnGoldFillProgressTweenerValueChanged into SetGoldProgressPercentage.
			_goldFillProgressTweener.Play(CurrentFillProgressImage.fillAmount, 0.0f, animationTime);
		}

		#endregion

		#region Private View API

		private void OnGoldFillProgressTweenerValueChanged(float value)
		{
			SetGoldProgressPercentage(value);
		}

		private void OnGoldFillProgressTweenerComplete()
		{
		}

		private void SetCurrentGoldAmountTweenerValue(long value)
		{
			// For example, 12345 becomes "$12,345" in a comma-grouping culture. The dollar sign is
			// literal.
			CurrentGoldAmountTmText.text = string.Format("${0:n0}", value);
		}

		/// <summary>
		/// Called from ClaimBarHiddenBehaviour.StateEntered, so the layout switches off once the
		/// slide-down reaches the hidden state.
		/// </summary>
		private void OnClaimBarSlideDown()
		{
			HideClaimBar();
		}

		private void BeforeClaimBarSlideUp()
		{
			ShowClaimBar();
		}

		private void OnPurchaseButtonBecameHidden()
		{
			_purchaseButtonHideEndCallback.SafeInvoke();
		}

		#endregion

		#region Powerup View API

		public void TurnNonPoweredUpProgressBarOn()
		{
			// Both mode switches change only the containers and the animator flag. Fill and amount
			// values already shown on the other bar are not carried over, so callers must set them
			// again after switching.
			_isInPoweredUpMode = false;
			_regularProgressBarContainer.SetActive(true);
			_poweredUpProgressBarContainer.SetActive(false);

			_claimBarAnimator.TrySetBool(IS_POWERUP_ACTIVE_VARIABLE_NAME, false);
		}

		public void TurnPoweredUpProgressBarOn()
		{
			_isInPoweredUpMode = true;
			_regularProgressBarContainer.SetActive(false);
			_poweredUpProgressBarContainer.SetActive(true);

			_claimBarAnimator.TrySetBool(IS_POWERUP_ACTIVE_VARIABLE_NAME, true);
		}

		public void PlayPickAxeExplosionEffect()
		{
			_pickAxeExplosionParticles.Play(true);
		}
		public void TurnOnPurchasePowerupButton()
		{
			_purchasePowerupButtonContainer.SetActive(true);
		}

		public void TurnOffPurchaseButton()
		{
			_purchasePowerupButtonContainer.SetActive(false);
		}

		public void OnPurchasePowerupButtonClick()
		{
			PurchasePowerupButtonClicked.SafeInvoke();
		}

		public void HidePurchaseButtonWithAnimation(Action callback)
		{
			_purchaseButtonHideEndCallback = callback;

			// If the trigger cannot be set, the callback runs at once so the caller is not left
			// waiting for an animation event; otherwise BuyFasterMinersButtonHideEnd raises
			// ButtonIsHidden later. A newer call replaces any pending callback. The field is not
			// cleared, so every later hidden event invokes the stored callback again.
			if (!_claimBarAnimator.TrySetTrigger(HIDE_PURCHASE_POWERUP_BUTTON_TRIGGER_NAME))
			{
				_purchaseButtonHideEndCallback.SafeInvoke();
			}
		}

		public void SetPurchasePowerupButtonInterractable(bool isInterractable)
		{
			_purchasePowerupButton.interactable = isInterractable;
		}

		#endregion

		#region Properties

		/// <summary>
		/// This property and CurrentFillProgressImage route reads and writes to the powered-up or
		/// regular bar according to _isInPoweredUpMode.
		/// </summary>
		private TMPro.TextMeshProUGUI CurrentGoldAmountTmText
		{
			get
			{
				if (_isInPoweredUpMode)
				{
					return _poweredUpCurrentGoldAmount;
				}

				return _regularCurrentGoldAmount;
			}
		}

		private Image CurrentFillProgressImage
		{
			get
			{
				if (_isInPoweredUpMode)
				{
					return _poweredUpFillProgressImage;
				}

				return _regularFillProgressImage;
			}
		}

		public bool IsHandAnimationOn
		{
			get { return _tutorialHandGameObject.activeSelf; }
		}

		public Vector3 ClaimButtonPosition
		{
			// World-space position of the claim button's transform.
			get { return _claimButtonRectTransform.transform.position; }
		}

		public float ClaimAnimationTime
		{
			get { return _claimAnimationTime; }
		}

		public ValueToTween GoldFillProgressTweener
		{
			get { return _goldFillProgressTweener; }
		}

		public ValueToTween GoldAmountTweener
		{
			get { return _currentGoldAmountTweener; }
		}

		public TweenWrapper GoldAmountTweenWrapper
		{
			get { return _goldAmountTweenWrapper; }
		}

		public float FillProgress
		{
			get { return CurrentFillProgressImage.fillAmount; }
		}

		public bool IsVisible
		{
			// Reflects the last requested visibility, not whether the slide animation has
			// finished.
			get { return _claimBarAnimator.GetBool(IS_CLAIM_PROGRESS_BAR_VISIBLE_VARIABLE_NAME); }
		}
		#endregion


	}
}
