/*
 * Implements the wheel interface with no visuals. Its methods either log through Unity's error log
 * or do nothing, and UpdateWheel returns an already resolved promise. Nothing in this class raises
 * StartSpinning or EndSpinning or sets IsSpinning, so IsSpinning stays false.
 */
using System;
using System.Linq;
using System.Text;
using PirateKings;
using PirateKings.Framework.DataTypes;
using RSG;
using UnityEngine;


namespace PirateKings.Framework.GameElements
{
	public class PirateKingsWheelMock : IPirateKingsWheel
	{
        public PirateKingsWheelMock()
        {
        }
		public event Action<bool> StartSpinning;
		public event Action<WheelSegmentEconomy> EndSpinning;
        public bool IsSpinning { get; private set; }

		public IPromise UpdateWheel(WheelBetMultiplier multiplier, bool withEffect, bool betWasIncreased, bool isFeatureFlagOn)
		{
			// Builds text such as [type=param,...] from each segment's economy type and
			// Parameter1, with a trailing comma after the last entry.
			var e = new StringBuilder();
			e.Append("[");
			foreach (var economy in multiplier.WheelSegmentEconomies)
			{
				e.Append(economy.EconomyType + "=" + economy.Parameter1 + ",");
			}
			Debug.LogError(":]> PirateKingsWheelMock::UpdateWheel("+ e + ")");
			return Promise.Resolved();
		}
        
        /// <summary>
        /// Only logs a message; the promise and response passed in are left untouched.
        /// </summary>
        public void AdjustToIsland(PlayerIsland island, WheelBetMultiplier economy, bool immediate,
			Promise<FinishIslandResponse> promise, FinishIslandResponse response)
        {
            Debug.LogError(":]> PirateKingsWheelMock::AdjustToIsland()");
        }

        public void SetMultiplierBadge(int multiplier, bool withEffects, bool isFeatureFlagOn)
        {
        }

        public void FakeBadgeRemovalOnSegments()
        {
        }
    }
}
