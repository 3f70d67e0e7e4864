/*
 * Pairs a wheel bet multiplier with its spin cost and builds one segment economy for each slot
 * given, in order, so it can later be looked up by slot id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Web_Service.ServerObjects;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes
{
    public class WheelBetMultiplier
    {
        public WheelBetMultiplier(int multiplier, int spinsCost, WheelEconomyDataSlot[] wheelSlots)
        {
            Multiplier = multiplier;
            SpinsCost = spinsCost;
            WheelSegmentEconomies = CreateEconomies(wheelSlots);
        }

        /// <summary>
        /// Returns the first economy whose SlotId matches, so duplicate ids resolve to the earliest
        /// slot; if nothing matches it gives the default value.
        /// </summary>
        public WheelSegmentEconomy GetEconomyById(int slotId)
        {
            WheelSegmentEconomy economy = WheelSegmentEconomies.FirstOrDefault(e => e.SlotId == slotId);
            return economy;
        }

        /// <summary>
        /// A null array throws on Length; an empty one gives no economies, so every later lookup
        /// misses.
        /// </summary>
        private WheelSegmentEconomy[] CreateEconomies(WheelEconomyDataSlot[] slotsData)
        {
            var newEconomies = new List<WheelSegmentEconomy>();

            for (int i = 0; i < slotsData.Length; i++)
            {
                var wheelData = new WheelSegmentEconomy(slotsData[i]);
                newEconomies.Add(wheelData);
            }

            return newEconomies.ToArray();
        }

        public int Multiplier { get; private set; }
        public int SpinsCost { get; private set; }
        public WheelSegmentEconomy[] WheelSegmentEconomies { get; private set; }
    }
}
