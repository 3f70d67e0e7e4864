/*
 * Carries spin notifications and wheel updates. StartSpinning and EndSpinning let listeners react
 * to spins, with EndSpinning passing a WheelSegmentEconomy. UpdateWheel and AdjustToIsland both
 * take the bet multiplier, and UpdateWheel returns a promise that callers can chain on.
 */
using System;
using PirateKings.Framework.DataTypes;
using RSG;

namespace PirateKings.Framework.GameElements
{
    public interface IPirateKingsWheel
    {
        event Action<bool>            StartSpinning;
        event Action<WheelSegmentEconomy> EndSpinning;
        IPromise UpdateWheel(WheelBetMultiplier multiplier, bool withEffect, bool betWasIncreased, bool isFeatureFlagOn);
        void AdjustToIsland(PlayerIsland island, WheelBetMultiplier economy, bool immediate, Promise<FinishIslandResponse> promise, FinishIslandResponse response);
        void SetMultiplierBadge(int multiplier, bool withEffects, bool isFeatureFlagOn);
        void FakeBadgeRemovalOnSegments();
        bool IsSpinning { get; }
    }
}
