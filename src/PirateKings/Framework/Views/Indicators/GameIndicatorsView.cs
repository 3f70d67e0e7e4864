/*
 * Holds the in-game indicators panel: placeholders and prefabs that other code reads through
 * getters, and visibility driven by an IsVisible animator bool. Show and Hide change the animator
 * flag and the canvas group's interactability together, and each dispatches
 * HideBombsIndicatorSignal. Clicks arrive through HandleGiftingIndicatorClicked and are raised as
 * Clicked.
 */
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;

namespace PirateKings.Framework.Views.Indicators
{
	[RequireComponent(typeof(Animator))]
	public class GameIndicatorsView : View
	{
		#region Events
		public event Action Clicked;
		#endregion
		
		#region Serialized Properties
		[SerializeField] private RectTransform _navigationButtonsAreaPosition;
		[SerializeField] private RectTransform _firstIconPlaceholder;
		[SerializeField] private RectTransform _secondIconPlaceholder;
		[SerializeField] private RectTransform _thirdIconPlaceholder;
		[SerializeField] private RectTransform _forthIconPlaceholder;
		[SerializeField] private GameObject _powerupsIndicatorPrefab;
		[SerializeField] private GameObject _giftingIndicatorPrefab;
		[SerializeField] private GameObject _bombStrikeIndicatorPrefab;
		[SerializeField] private GameObject _missionsIndicatorPrefab;
		[SerializeField] private GameObject _disabledBombStrikeIndicatorPrefab;
		[SerializeField] private CanvasGroup _canvasGroup;
		#endregion
		
		#region Cached Components
		private RectTransform _selfRectTransform;
		private Animator _animator;
		#endregion

		#region Dependencies
		[Inject] public HideBombsIndicatorSignal HideBombsIndicatorSignal { get; set; }
		#endregion

		#region Properties
		
		/// <summary>
		/// Reads the animator parameter instead of a field, so it reports the last Show or Hide
		/// call and needs Awake to have cached the animator.
		/// </summary>
		public bool IsVisible { get { return _animator.GetBool(IS_VISIBLE_ANIMATOR_PARAM_NAME); } }
		public Vector2 AnchoredPosition { get { return _selfRectTransform.anchoredPosition; } }
		public RectTransform ViewRectTransform { get { return _selfRectTransform; } }
		public RectTransform NavigationButtonsAreaPosition { get { return _navigationButtonsAreaPosition; } }
		public GameObject PowerupsIndicatorPrefab { get { return _powerupsIndicatorPrefab; } }
		public GameObject GiftingIndicatorPrefab { get { return _giftingIndicatorPrefab; } }
		public GameObject BombStrikeIndicatorPrefab { get { return _bombStrikeIndicatorPrefab; } }
		public GameObject DisabledBombStrikeIndicatorPrefab { get { return _disabledBombStrikeIndicatorPrefab; } }
		public GameObject MissionsIndicatorPrefab { get { return _missionsIndicatorPrefab; } }
		public RectTransform FirstIconPlaceholder { get { return _firstIconPlaceholder; } }
		public RectTransform SecondPlaceholder { get { return _secondIconPlaceholder; } }
		public RectTransform ThirdPlaceholder { get { return _thirdIconPlaceholder; } }
		public RectTransform ForthPlaceholder { get { return _forthIconPlaceholder; } }
		#endregion

		#region Private Fields
		private const string IS_VISIBLE_ANIMATOR_PARAM_NAME = "IsVisible";
		#endregion


		#region Inherited Methods
		protected override void Awake()
		{
			base.Awake();
			// RequireComponent guarantees the Animator exists. Both components are cached here so
			// the getters and the position setter do not look them up on each call.
			_animator = GetComponent<Animator>();
			_selfRectTransform = GetComponent<RectTransform>();
		}

		protected override void Start()
		{
			base.Start();
		}
		#endregion

		#region Public Methods
		public void SetAnchoredPosition(Vector2 targetPosition)
		{
			_selfRectTransform.anchoredPosition = targetPosition;
		}

		public void SetInteractable(bool interactable)
		{
			_canvasGroup.interactable = interactable;
		}

		public void Hide()
		{
			_animator.TrySetBool(IS_VISIBLE_ANIMATOR_PARAM_NAME, false);
			_canvasGroup.interactable = false;
			// Hide dispatches true and Show dispatches false, the inverse of the visibility each
			// one sets.
			HideBombsIndicatorSignal.Dispatch(true);
		}

		public void Show()
		{
			_animator.TrySetBool(IS_VISIBLE_ANIMATOR_PARAM_NAME, true);
			// Turns input back on together with visibility; SetInteractable changes input alone
			// without touching the animator.
			_canvasGroup.interactable = true;
			HideBombsIndicatorSignal.Dispatch(false);
		}

		public void HandleGiftingIndicatorClicked()
		{
			Clicked.SafeInvoke();
		}
		#endregion
	}
}
