/*
 * Sets up and animates a boss target made of parts, each identified by a location id. Setup must
 * run first. It turns the serialized health-bar and bomb-hit pivot arrays into lookups by location
 * id. It also puts each part listed in the health pivots into its current damage state without
 * animation. After that, callers look up pivots by location id and trigger damage and sinking
 * animations, which the view plays and reports through promises.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget;
using PirateKings.Assets.Scripts.Utils;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget
{
	public class BsTargetBossMediator : MonoBehaviour
	{
		[SerializeField] private BossPartGameobjectPair[] _bossHealthPivots;
		[SerializeField] private BossPartGameobjectPair[] _bossBombHitLocationPivots;
		[SerializeField] private BsTargetBossView _view;
	
		private Dictionary<int, GameObject> _bossHealthPivotDictionary;
		private Dictionary<int, GameObject> _bossBombHitPivotDictionary;

		public void Setup(Dictionary<int, BossPartData> bossPartsData)
		{
			InitBossHealthPivotDictionary();
			InitBossBombHitPivotDictionary();
			SetBossPartsViewState(bossPartsData);
		}
		
		/// <summary>
		/// An id without a health pivot returns Vector3.zero instead of failing, which places the
		/// bar at the world origin.
		/// </summary>
		public Vector3 GetHealthBarPivotInWorldSpace(int locationId)
		{
			var pivot = Vector3.zero;

			if (_bossHealthPivotDictionary.ContainsKey(locationId))
			{
				pivot = _bossHealthPivotDictionary[locationId].transform.position;
			}

			return pivot;
		}

		/// <summary>
		/// An id without a bomb-hit pivot returns null, which callers have to handle.
		/// </summary>
		public Transform GetBombHitPivot(int locationId)
		{
			Transform pivot = null;

			if (_bossBombHitPivotDictionary.ContainsKey(locationId))
			{
				pivot = _bossBombHitPivotDictionary[locationId].transform;
			}

			return pivot;
		}
		
		/// <summary>
		/// Serializable so the arrays can be filled in the Unity inspector, pairing a pivot object
		/// with the boss part location it belongs to.
		/// </summary>
		[System.Serializable]
		private class BossPartGameobjectPair
		{
			[SerializeField] public GameObject Pivot;
			[SerializeField] public int LocationId;
		}

		public IPromise DamageBoss(int locationId, float normalizedHealth)
		{
			return PlayDamageBossPartAnimation(locationId, normalizedHealth);
		}

		public IPromise DestroyBoss()
		{
			return _view.PlayBossShipSinkAnimation();
		}
		
		private IPromise PlayDamageBossPartAnimation(int locationId, float normalizedHealth)
		{
			return _view.PlayDamageBossPart(locationId, normalizedHealth);
		}

		/// <summary>
		/// Iterates the health pivot list, not the data. Parts in the data with no health pivot get
		/// no view state, and pivots with no data are left untouched.
		/// </summary>
		private void SetBossPartsViewState(Dictionary<int, BossPartData> bossPartsData)
		{
			foreach (var bossPartPair in _bossHealthPivots)
			{
				var locationId = bossPartPair.LocationId;
				if (bossPartsData.ContainsKey(locationId))
				{
					_view.SetDamageBossPartImmediate(locationId, bossPartsData[locationId].NormalizedHealth);
				}
			}
		}
		
		private void InitBossHealthPivotDictionary()
		{
			_bossHealthPivotDictionary = new Dictionary<int, GameObject>();
			InitPivotDictionary(_bossHealthPivotDictionary, _bossHealthPivots);
		}
		
		private void InitBossBombHitPivotDictionary()
		{
			_bossBombHitPivotDictionary = new Dictionary<int, GameObject>();
			InitPivotDictionary(_bossBombHitPivotDictionary, _bossBombHitLocationPivots);
		}
		
		/// <summary>
		/// The first pivot for a location id wins; later duplicates are logged as errors and
		/// skipped, so entries for ids 1, 2, 1 keep the first pivot for 1.
		/// </summary>
		private void InitPivotDictionary(Dictionary<int, GameObject> dictionary, BossPartGameobjectPair[] pivots)
		{
			for (int i = 0; i < pivots.Length; i++)
			{
				var locationId = pivots[i].LocationId;
				var pivot = pivots[i].Pivot;

				if (dictionary.ContainsKey(locationId))
				{
					Debugger.Log("Cant have more than one pivot for each boss part", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
					continue;
				}

				dictionary.Add(locationId, pivot);
			}
		}
	}
}
