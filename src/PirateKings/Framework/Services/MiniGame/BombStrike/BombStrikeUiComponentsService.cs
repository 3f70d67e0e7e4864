/*
 * Runs the Bomb Strike overlay UI: per-item health bars, floating prize amounts and floating
 * damage numbers. Health bars are registered by item id into a dictionary for lookup and a list
 * that keeps registration order for the enable/disable sweeps and the staggered show/hide
 * coroutines. The two collections are added to and removed from together. Prize amounts arrive
 * through an injected signal subscribed in Awake and released in OnDestroy, while damage numbers
 * come from direct calls. Both kinds of floating text are instantiated under the main UI rect,
 * anchored at the viewport point of a world position, kept for a fixed time, then destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using PirateKings.Utils;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Services.MiniGame.BombStrike
{
	public class BombStrikeUiComponentsService : View, IBombStrikeUiComponentsService
	{
		[SerializeField] private BombStrikePrizeAmountView _prizeAmountCash;
		[SerializeField] private BombStrikePrizeAmountView _prizeAmountDailyCoin;
		[SerializeField] private BombStrikePrizeAmountView _prizeAmountSpins;
		[SerializeField] private BombStrikeDamageAmountView _damageAmountPrefab;
		[SerializeField] private Camera _targetCamera;
		[SerializeField] private RectTransform _mainUiRectTransform;

		/// <summary>
		/// Lookup side of the registry; must stay in step with _healthBarItemPairs.
		/// </summary>
		private Dictionary<string, HealthBarView> _healthBarViewsByItemId;
		/// <summary>
		/// Only Cash, DailyCoins and Spins have a view prefab; other prize types are not displayed.
		/// </summary>
		private Dictionary<PrizeType, BombStrikePrizeAmountView> _prizeTypeGameObjectPairs;
		/// <summary>
		/// Ordered side of the registry; sweeps and coroutines visit bars in registration order.
		/// </summary>
		private List<HealthBarItemPair> _healthBarItemPairs;

		/// <summary>
		/// Seconds between consecutive bars; with four bars the hide sweep issues its last hide
		/// after about 0.15 s.
		/// </summary>
		private const float DELAY_BETWEEN_HIDING_HEALTH_BAR = .05f;
		private const float DELAY_BETWEEN_SHOWING_HEALTH_BAR = .05f;
		/// <summary>
		/// Seconds a floating text stays on screen, counted from when it is positioned.
		/// </summary>
		private const float TIME_TO_DESTROY_PRIZE_AMOUNT = 1.0f;
		private const float TIME_TO_DESTROY_DAMAGE_AMOUNT = 1.5f;

		[Inject] public BombStrikeDisplayPrizeSignal BombStrikeDisplayPrizeSignal { get; set; }
		[Inject] public ICoroutineService CoroutineService { get; set; }

		protected override void Awake()
		{
			base.Awake();
			_healthBarViewsByItemId = new Dictionary<string, HealthBarView>();
			_healthBarItemPairs = new List<HealthBarItemPair>();
			_prizeTypeGameObjectPairs = new Dictionary<PrizeType, BombStrikePrizeAmountView>()
			{
				{PrizeType.Cash, _prizeAmountCash},
				{PrizeType.DailyCoins, _prizeAmountDailyCoin},
				{PrizeType.Spins, _prizeAmountSpins}
			};
			RegisterToDisplayPrizeSignal();
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterToDisplayPrizeSignal();
		}

		/// <summary>
		/// Ids already registered are logged and skipped, so passing the same list twice adds
		/// nothing.
		/// </summary>
		public void RegisterHealthBars(List<HealthBarItemPair> healthBarItemPairs)
		{
			foreach (HealthBarItemPair itemPair in healthBarItemPairs)
			{
				RegisterHealthBarView(itemPair.ItemId, itemPair.HealthBarView);
			}
		}


		public void RegisterToDisplayPrizeSignal()
		{
			// Removing before adding keeps repeated calls from attaching DisplayPrizeAmount more
			// than once.
			BombStrikeDisplayPrizeSignal.RemoveListener(DisplayPrizeAmount);
			BombStrikeDisplayPrizeSignal.AddListener(DisplayPrizeAmount);
		}
		
		public void UnRegisterToDisplayPrizeSignal()
		{
			BombStrikeDisplayPrizeSignal.RemoveListener(DisplayPrizeAmount);
		}

		/// <summary>
		/// An unregistered id yields a resolved promise, so callers can chain without checking
		/// first.
		/// </summary>
		public IPromise HideHealthBar(string itemId)
		{
			if (!_healthBarViewsByItemId.ContainsKey(itemId))
			{
				return Promise.Resolved();
			}
			return _healthBarViewsByItemId[itemId].HideHealthBar();
		}

		/// <summary>
		/// The bar leaves both collections before its GameObject is destroyed, so later sweeps
		/// never touch a destroyed view.
		/// </summary>
		public void UnRegisterAndDestroyHealthBar(string itemId)
		{
			if (!_healthBarViewsByItemId.ContainsKey(itemId))
			{
				return;
			}

			HealthBarView healthBarView = _healthBarViewsByItemId[itemId];
			_healthBarViewsByItemId.Remove(itemId);
			// Only the first match is removed; ids are unique because RegisterHealthBarView
			// rejects duplicates.
			for (int i = 0; i < _healthBarItemPairs.Count; i++)
			{
				if (_healthBarItemPairs[i].ItemId == itemId)
				{
					_healthBarItemPairs.RemoveAt(i);
					break;
				}
			}
			Destroy(healthBarView.gameObject);
		}

		private void RegisterHealthBarView(string itemId, HealthBarView healthBarView)
		{
			if (_healthBarViewsByItemId.ContainsKey(itemId))
			{
				Debugger.Log($"The item " + itemId + ", health bar view is already registered", Debugger.LogLevelType.Log, LogEntryCategory.None);
				return;
			}
			
			_healthBarViewsByItemId.Add(itemId, healthBarView);
			HealthBarItemPair healthBarItemPair = new HealthBarItemPair(itemId, healthBarView);
			_healthBarItemPairs.Add(healthBarItemPair);
		}

		/// <summary>
		/// An id that is not registered disables every bar.
		/// </summary>
		public void SetAllHealthBarsDisableButOne(string itemId)
		{
			for (int i = 0; i < _healthBarItemPairs.Count; i++)
			{
				HealthBarItemPair closeHealthBarItem = _healthBarItemPairs[i];
				if (closeHealthBarItem.ItemId != itemId)
				{
					closeHealthBarItem.HealthBarView.SetHealthBarDisabled();
				}
			}
		}

		/// <summary>
		/// Runs on the injected CoroutineService, while ShowAllHealthBarsWithDelay uses this view's
		/// own StartCoroutine, which Unity stops if this object is disabled or destroyed.
		/// </summary>
		public void HideAllHealthBarsWithDelay()
		{
			CoroutineService.StartCoroutine(HideAllHealthBarsWithDelayCoroutine());
		}

		public void SetAllHealthBarsEnabledButOne(string itemId)
		{
			for (int i = 0; i < _healthBarItemPairs.Count; i++)
			{
				HealthBarItemPair healthBarItemPair = _healthBarItemPairs[i];
				if (healthBarItemPair.ItemId != itemId)
				{
					HealthBarItemPair healthBarLocationPair = _healthBarItemPairs[i];
					healthBarLocationPair.HealthBarView.SetHealthBarEnabled();
				}
			}
		}

		public void SetAllHealthBarsEnabled()
		{
			for (int i = 0; i < _healthBarItemPairs.Count; i++)
			{
				HealthBarItemPair healthBarItemPair = _healthBarItemPairs[i];
				healthBarItemPair.HealthBarView.SetHealthBarEnabled();
			}
		}

		public void DisplayDamageAmount(int damageAmount, Vector3 bombHitWorldPosition)
		{
			BombStrikeDamageAmountView damageAmountView = Instantiate(_damageAmountPrefab, _mainUiRectTransform, false);
			// Returns without scheduling anything if instantiation yields no view.
			if (damageAmountView == null)
			{
				return;
			}
			
			// Catch turns a failure into a resolved promise, so Done destroys the view on success
			// and on error alike.
			damageAmountView.SetText(damageAmount).Then(() =>
			{
				PositionElementInViewport(bombHitWorldPosition, damageAmountView.gameObject);
			}).Then(() =>
			{
				return CoroutineService.WaitFor(TIME_TO_DESTROY_DAMAGE_AMOUNT);
			}).Catch(exception =>
			{
				OnFail(exception, "Error displaying item damage amount");
			}).Done(() =>
			{
				damageAmountView.Destroy();
			});
		}

		private void DisplayPrizeAmount(BombStrikePrizeDisplayData displayData)
		{
			// The transform is captured now, but its position is read only after SetText
			// completes.
			PrizeType type = displayData.PrizeData.Type;
			long amount = displayData.PrizeData.Amount;
			Transform prizeTransform = displayData.Transform;
			
			if (!_prizeTypeGameObjectPairs.ContainsKey(type))
			{
				return;
			}

			BombStrikePrizeAmountView prizeAmountView = Instantiate(_prizeTypeGameObjectPairs[type], _mainUiRectTransform, false);
			if (prizeAmountView == null)
			{
				return;
			}
			
			prizeAmountView.SetText(amount)
				.Then(() =>
				{
					// The position is sampled at this moment, so a transform that moved since the
					// signal fired is shown at its new place.
					PositionElementInViewport(prizeTransform.position, prizeAmountView.gameObject);
				}).Then(() =>
				{
					return CoroutineService.WaitFor(TIME_TO_DESTROY_PRIZE_AMOUNT);
				}).Catch(exception =>
				{
					OnFail(exception, "Error displaying prize amount");
				}).Done(() =>
				{
					prizeAmountView.Destroy();
				});
		}

		private void PositionElementInViewport(Vector3 targetPosition, GameObject elementObject)
		{
			// Viewport coordinates run 0 to 1 across the camera and the z depth is dropped; a
			// world point at screen centre gives (0.5, 0.5). Setting both anchors to it pins the
			// element there.
			Vector2 positionInViewport = _targetCamera.WorldToViewportPoint(targetPosition);
			RectTransform elementRectTransform = elementObject.GetComponent<RectTransform>();
			elementRectTransform.anchorMin = positionInViewport;
			elementRectTransform.anchorMax = positionInViewport;
		}

		/// <summary>
		/// Writes the message to the local log and sends the exception text to Crashlytics under
		/// the Bomb Strike category.
		/// </summary>
		private void OnFail(Exception exception, string errorMessage)
		{
			Debugger.Log(errorMessage, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
			CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.MiniGameBombStrike,
				"BombStrikeUiComponentsServiceError", exception.Message);
		}

		public void ShowAllHealthBarsWithDelay()
		{
			StartCoroutine(ShowAllHealthBarsWithDelayCoroutine());
		}

		private IEnumerator HideAllHealthBarsWithDelayCoroutine()
		{
			WaitForSeconds wait = new WaitForSeconds(DELAY_BETWEEN_HIDING_HEALTH_BAR);
			// The promise from HideHealthBar is ignored, so each next bar starts after the fixed
			// delay rather than after the previous animation ends.
			for (int i = 0; i < _healthBarItemPairs.Count; i++)
			{
				HealthBarItemPair healthBarItemPair = _healthBarItemPairs[i];
				healthBarItemPair.HealthBarView.HideHealthBar();
				yield return wait;
			}
		}

		private IEnumerator ShowAllHealthBarsWithDelayCoroutine()
		{
			WaitForSeconds wait = new WaitForSeconds(DELAY_BETWEEN_SHOWING_HEALTH_BAR);
			for (int i = 0; i < _healthBarItemPairs.Count; i++)
			{
				HealthBarItemPair healthBarLocationPair = _healthBarItemPairs[i];
				healthBarLocationPair.HealthBarView.ShowHealthBar();
				yield return wait;
			}
		}
	}
	
	/// <summary>
	/// Plain holder linking an item id to its health bar, filled per spawned item by the map
	/// builder and accepted by RegisterHealthBars.
	/// </summary>
	public class HealthBarItemPair
	{
		public string ItemId;
		public HealthBarView HealthBarView;

		public HealthBarItemPair(string itemId, HealthBarView healthBarView)
		{
			ItemId = itemId;
			HealthBarView = healthBarView;
		}
	}
}
