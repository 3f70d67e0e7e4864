/*
 * Keeps a list of reusable GameObjects for each value of the enum T. Callers check
 * IsPrefabAvailable, take an object with GetPrefab and return it with AddPrefabToPool.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Services
{
	public class PrefabPool<T>
	{
		private readonly Dictionary<T, List<GameObject>> _prefabPool = new Dictionary<T, List<GameObject>>();

		public PrefabPool()
		{
			InitFxPool();
		}

		public bool IsPrefabAvailable(T t)
		{
			if (!_prefabPool.ContainsKey(t))
			{
				return false;
			}
			
			return _prefabPool[t].Count > 0;
		}

		public GameObject GetPrefab(T t)
		{
			return _prefabPool.ContainsKey(t) ? _prefabPool[t].PopFirst() : null;
		}

		public void AddPrefabToPool(T t, GameObject prefab)
		{
			if (!_prefabPool.ContainsKey(t))
			{
				// Keys absent from the pool are ignored, so the object is dropped rather than
				// stored.
				return;
			}
			
			_prefabPool[t].Add(prefab);
		}

		private void InitFxPool()
		{
			// Enum.GetValues throws when T is not an enum type, so constructing the pool fails for
			// such T.
			var values = Enum.GetValues(typeof(T));
			foreach (var value in values)
			{
				_prefabPool.Add((T) value, new List<GameObject>());
			}
		}
	}
}
