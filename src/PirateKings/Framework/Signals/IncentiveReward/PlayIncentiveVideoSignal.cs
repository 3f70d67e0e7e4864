/*
 * Declares an argument-less StrangeIoC signal whose trigger, placement and optional funnel index
 * are public instance fields.
 */
namespace PirateKings.Framework.Signals.IncentiveReward
{
    using global::System;
    using PirateKings.Managers.Analytics;
    using strange.extensions.signal.impl;

    public class PlayIncentiveVideoSignal : Signal
    {
        public IncentiveTrigger Trigger;
        public RewardedVideoPlacementType Placement;
        public Nullable<int> OutOfSpinFunnelIndex;
    }
}
