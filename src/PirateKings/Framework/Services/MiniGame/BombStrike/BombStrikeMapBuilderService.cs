/*
 * Builds the Bomb Strike map from item data. Each item goes to the LocationMediator matching its
 * LocationId, and that location is initialised, with a countdown timer when the item has remaining
 * time. Then a damageable item prefab of the item's type is spawned, with a health bar that
 * follows it on screen. Awake must run first to build the location lookup, the pair list and the
 * timer service. PopulateLocations resolves, once every location finishes, with the
 * item-id/health-bar pairs gathered in _healthBarLocationPairs.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using PirateKings.Framework.ScriptableObjectTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services.Timers;
using PirateKings.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using RSG;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PirateKings.Framework.Services.MiniGame.BombStrike
{
	public class BombStrikeMapBuilderService : MonoBehaviour, IBombStrikeMapBuilderService
	{
		[SerializeField] private Object _healthBarPrefab;
		
		[SerializeField] private Transform _healthBarsContainer;

		[SerializeField, Tooltip("All the damageable items prefabs")]
		private BombStrikeDamageableItemPrefabs _damageableItemPrefabs;

		[SerializeField, Tooltip("All of the maps locations")]
		private GameObject[] _locations;

		[SerializeField] private Camera _bombStrikeCamera;
		
		/// <summary>
		/// Filled once in Awake and keyed by each mediator's Type; for a duplicate type the first
		/// location wins and an error is logged.
		/// </summary>
		private Dictionary<BombStrikeLocationType, LocationMediator> _locationsDictionary;
		/// <summary>
		/// Grows with each spawned item and is not cleared here, so a second PopulateLocations call
		/// resolves with pairs from both calls.
		/// </summary>
		private List<HealthBarItemPair> _healthBarLocationPairs;
		private ITimersService _timersService;

		private void Awake()
		{
			SetUpLocationDictionary();
			_healthBarLocationPairs = new List<HealthBarItemPair>();
			// A TimersService of its own, created here rather than injected.
			_timersService = new TimersService();
		}
		
		private void SetUpLocationDictionary()
		{
			_locationsDictionary = new Dictionary<BombStrikeLocationType, LocationMediator>();
			foreach (GameObject location in _locations)
			{
				// Every object in _locations must carry a LocationMediator, because its Type is
				// read straight away.
				LocationMediator mediator = location.GetComponent<LocationMediator>();
				if (!_locationsDictionary.ContainsKey(mediator.Type))
				{
					_locationsDictionary.Add(mediator.Type, mediator);
				}
				else
				{
					Debugger.Log("Cannot have multiple locations with the same id", Debugger.LogLevelType.Error,
						LogEntryCategory.MiniGameBombStrike);
				}
			}
		}

		public IPromise<List<HealthBarItemPair>> PopulateLocations(ItemData[] items)
		{
			Promise<List<HealthBarItemPair>> populateLocationsCompletePromise = new Promise<List<HealthBarItemPair>>();

			// One promise per item; items with an unknown location contribute an already resolved
			// promise, so they never block Promise.All.
			IPromise[] populateLocationPromises = new IPromise[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				ItemData itemData = items[i];
				populateLocationPromises[i] = PopulateLocation(itemData);
			}
			// Only the success path resolves the outer promise, so a rejected location leaves it
			// pending.
			Promise.All(populateLocationPromises).Then(() =>
			{
				populateLocationsCompletePromise.Resolve(_healthBarLocationPairs);
			});

			return populateLocationsCompletePromise;
		}

		private IPromise PopulateLocation(ItemData itemData)
		{
			if (_locationsDictionary.ContainsKey(itemData.LocationId))
			{
				LocationMediator location = _locationsDictionary[itemData.LocationId];
				// Zero or negative remaining time means no timer; for example,
				// RemainingTimeSeconds 120 starts a 120-second timer that the location and the
				// item share.
				bool itemHasExpirationTime = itemData.RemainingTimeSeconds > 0;
				if (itemHasExpirationTime)
				{
					// Only positive values reach this ulong cast.
					ITimerObject timer = _timersService.RunTimerFor((ulong)itemData.RemainingTimeSeconds);
					return location.InitializeLocation(itemData.RemainingTimeSeconds, itemData.TotalTimeSeconds, timer)
						.Then(() =>
						{
							SpawnDamageableItem(itemData, location.ItemContainer, timer);
						});
				}
				else
				{
					return location.InitializeLocation(itemData.RemainingTimeSeconds, itemData.TotalTimeSeconds, null).Then(() =>
					{
						SpawnDamageableItem(itemData, location.ItemContainer);
					});
				}
			}
			// Reached only for a LocationId missing from the lookup; the item is skipped but the
			// overall populate still completes.
			Debugger.Log("The items assigned location cannot be found", Debugger.LogLevelType.Error,
				LogEntryCategory.None);
			return Promise.Resolved();
		}

		private void SpawnDamageableItem(ItemData itemData, Transform parentTransform, ITimerObject timer = null)
		{
			// A null prefab means this type has no entry, so no item, health bar or pair is
			// created for it.
			UnityEngine.Object itemPrefab = _damageableItemPrefabs.GetDamageableItemByType(itemData.Type);
			if (itemPrefab == null)
			{
				Debugger.Log($"Unknown item type: {itemData.Type}", Debugger.LogLevelType.Error,
					LogEntryCategory.MiniGameBombStrike);
				return;
			}

			// The cast requires the prefab to be a GameObject.
			GameObject newItem = (GameObject)Instantiate(itemPrefab, parentTransform, false);
			
			//Set up data
			DamageableItemMediator itemMediator = newItem.GetComponent<DamageableItemMediator>();
			Transform healthBarTransform = itemMediator.GetHealthBarPivotInWorldSpace();
			HealthBarView healthBarView = CreateItemHealthBar(healthBarTransform);
			
			// Assign health bar to item, and a health bar to be shown later
			_healthBarLocationPairs.Add(new HealthBarItemPair(itemData.Id, healthBarView));
			
			itemMediator.InitializeItem(new DamageableItemInitData(itemData, healthBarView, _bombStrikeCamera, timer));
		}

		private HealthBarView CreateItemHealthBar(Transform pivotInWorldSpace)
		{
			Object instantiationResult = Instantiate(_healthBarPrefab, _healthBarsContainer, false);
			GameObject healthBarInstance = (GameObject) instantiationResult;
			HealthBarView healthBarView = healthBarInstance.GetComponent<HealthBarView>();
			// The bar tracks the item's pivot as seen through the Bomb Strike camera.
			healthBarView.SetUpTargetToFollow(pivotInWorldSpace, _bombStrikeCamera);

			return healthBarView;
		}

		/// <summary>
		/// Uses the indexer, so an unknown type throws KeyNotFoundException, unlike
		/// PopulateLocation, which checks first.
		/// </summary>
		public LocationMediator GetLocation(BombStrikeLocationType locationType)
		{
			return _locationsDictionary[locationType];
		}
	}
}
