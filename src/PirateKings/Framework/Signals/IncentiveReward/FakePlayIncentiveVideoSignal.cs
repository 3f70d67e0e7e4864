/*
 * Declares an argument-less StrangeIoC signal that carries its trigger, placement, request switch,
 * funnel index, prize and avatar details as public members. The nullable members let "no value"
 * differ from zero.
 */
namespace PirateKings.Framework.Signals.IncentiveReward
{
    using global::System;
    using PirateKings.Managers.Analytics;
    using strange.extensions.signal.impl;

    public class FakePlayIncentiveVideoSignal : Signal
    {
        public IncentiveTrigger Trigger;
        public RewardedVideoPlacementType Placement;

        public bool MakeRealRequest { get; set; }
        public Nullable<int> OutOfSpinFunnelIndex;
        public ChestsTriggerController.ChestPrizeType PrizeType { get; set; }
        public Nullable<int> Amount { get; set; }

        public string PirateAvatarId { get; set; }
        public Nullable<int> PirateAvatarVersion { get; set; }
    }
}
