/*
 * Drives one bomb strike target location in the scene. Setup picks a prefab for the requested item
 * type, instantiates it under the item pivot and keeps its BsTargetItemMediator; if the type has
 * no prefab, it falls back to a default chosen from the moveable and big-location flags. Most
 * other members forward to that mediator, so Setup must have succeeded before they are called, and
 * IsInitialized reports whether it has. Clicks on a live item are passed upward as HitRequested,
 * carrying ItemId.
 */
using System;
using PirateKings.Assets.Scripts.Framework.Services.MiniGame.BombStrike;
using PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
	public class BsTargetLocationController : MonoBehaviour
	{
		/// <summary>
		/// Raised with ItemId when the spawned item is clicked; it is only wired for items set up
		/// with health above zero.
		/// </summary>
		public event Action<string> HitRequested;
		
		[SerializeField] private Transform _itemPivot;
		[SerializeField] private int _locationId;
		[SerializeField] private BsMissionTargetItemPrefabs _bsMissionTargetItemPrefabs;
		[SerializeField] private BombStrikePrizeContainer _bombStrikePrizeContainer;
		[SerializeField] private bool _isMoveableItem;
		[SerializeField] private bool _isLocationBig;
		
		/// <summary>
		/// Set by Setup from the instantiated prefab and null until a prefab and pivot were both
		/// available, which is what IsInitialized checks.
		/// </summary>
		private BsTargetItemMediator _bsTargetItemMediator;

		public string ItemId { get; private set; }
		public BsTargetItemType ItemType { get; private set; }
		public int LocationId
		{ 
			get
			{
				return _locationId;
			}
		}
		public bool IsInitialized
		{
			get
			{
				return _bsTargetItemMediator != null;
			}
		}
		public Vector3 PrizeSpawnPosition
		{
			get
			{
				// Reads through the mediator, so it needs a successful Setup first.
				return _bsTargetItemMediator.ItemView.transform.position;
			}
		}

		public Vector3 GetHealthBarPivotInWorldSpace()
		{
			var pivot = _bsTargetItemMediator.GetHealthBarPivotInWorldSpace();
			return pivot;
		}

		/// <summary>
		/// Stores the id and type even when setup fails. Health of zero or less puts the item
		/// straight into its destroyed state with no animation and no click wiring. Otherwise the
		/// item starts at that health and its clicks go to OnItemClicked. Returns a resolved
		/// promise on success, or a rejected one when there is no prefab or no pivot.
		/// </summary>
		public IPromise Setup(string itemId, BsTargetItemType itemType, float normalizedHealth)
		{
			ItemId = itemId;
			ItemType = itemType;
			
			var prefabToInstantiate = GetItemPrefab(itemType);
			if (prefabToInstantiate != null && _itemPivot != null)
			{
				// worldPositionStays is false, so the prefab keeps its local offsets relative to
				// the pivot.
				var items = (GameObject) Instantiate(prefabToInstantiate, _itemPivot, false);
				_bsTargetItemMediator = items.GetComponent<BsTargetItemMediator>();

				if (normalizedHealth <= 0)
				{
					_bsTargetItemMediator.HandleItemDestroyed(false);
				}
				else
				{
					_bsTargetItemMediator.InitializeItem(normalizedHealth);
					// Removing before adding leaves a single subscription on this mediator.
					_bsTargetItemMediator.ItemClicked -= OnItemClicked;
					_bsTargetItemMediator.ItemClicked += OnItemClicked;
				}

				return Promise.Resolved();
			}
			return Promise.Rejected(new Exception("Can't setup location controller with item from type:" + itemType));
		}
		
		public Transform GetBombHitLocationByHealth(float normalizedHealth)
		{
			return _bsTargetItemMediator.GetBombHitLocationByHealth(normalizedHealth);
		}
		
		public void PlayItemHitFx(float normalizedHealth)
		{
			_bsTargetItemMediator.PlayItemHitFx(normalizedHealth);
		}

		public IPromise HandleItemDestroyed()
		{
			// Passes true so the destroyed state is animated, unlike the silent path Setup takes
			// for zero health.
			return _bsTargetItemMediator.HandleItemDestroyed(true);
		}
		
		private void OnItemClicked()
		{
			global::MideRel.Extensions.ActionExtentions.SafeInvoke(HitRequested, ItemId);
		}

		public void ShowLocation()
		{
			gameObject.SetActive(true);
		}

		public void HideLocation()
		{
			gameObject.SetActive(false);
		}

		public void ShowPrizes(System.Collections.Generic.List<BombStrikePrizeData> prizes)
		{
			_bombStrikePrizeContainer.ShowPrizes(prizes);
		}

		/// <summary>
		/// Nothing to detach when Setup never produced a mediator.
		/// </summary>
		private void OnDestroy()
		{
			if (_bsTargetItemMediator == null)
				return;

			_bsTargetItemMediator.ItemClicked -= OnItemClicked;
		}

		private UnityEngine.Object GetItemPrefab(BsTargetItemType itemType)
		{
			var result = _bsMissionTargetItemPrefabs.GetItemByType(itemType);
			return result != null ? result : GetDefaultItem();
		}

		/// <summary>
		/// Moveable locations default to the BigShip prefab; the others use BigBomb or SmallBomb by
		/// the big-location flag, so a static big location gets BigBomb. The moveable check wins
		/// when both flags are set.
		/// </summary>
		private UnityEngine.Object GetDefaultItem()
		{
			if (_isMoveableItem)
			{
				return _bsMissionTargetItemPrefabs.GetItemByType(BsTargetItemType.BigShip);
			}
			
			var locationSpecificType = _isLocationBig ? BsTargetItemType.BigBomb : BsTargetItemType.SmallBomb;
			return _bsMissionTargetItemPrefabs.GetItemByType(locationSpecificType);
		}
	}
}
