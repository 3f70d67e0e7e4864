/*
 * Holds one pinata round: a queue of per-tap rewards, a table of final rewards by valuable type,
 * and running totals of what taps have paid. Either constructor fills the queue and the final
 * rewards, from server data or from mock settings with random tap types. GetNextTap then drains
 * the queue from the front, moving each tap into TapsDone and adding its amount to
 * CollectedTapRewards until HasRemainingTaps turns false.
 */
using System.Collections.Generic;
using System.Linq;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.ScriptableObjectTypes;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;
using Random = UnityEngine.Random;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata
{
    public class PinataData
    {
        public PinataData(MgapPinataRewardServerData pinataServerData)
        {
            TotalTapsCount = pinataServerData.TapRewards.Count;
            for (var i = 0; i < TotalTapsCount; i++)
            {
                var pinataTapServerData = pinataServerData.TapRewards[i];
                // Each server entry expands into TapAmount separate taps of the same type and
                // amount, so an entry with TapAmount 3 and RewardPerTap 10 queues three taps worth
                // 10 each.
                for (var j = 0; j < pinataTapServerData.TapAmount; j++)
                {
                    var tapRewardData = new PinataTapRewardData(pinataTapServerData.Type, pinataTapServerData.RewardPerTap);
                    _tapRewards.Add(tapRewardData);
                }
            }

            // The queue is replaced by the result of RandomShuffle before any tap is drawn, so
            // GetNextTap hands out taps in that order.
            _tapRewards = _tapRewards.RandomShuffle().ToList();
            
            for (var i = 0; i < pinataServerData.FinalRewards.Count; i++)
            {
                var valuableServerData = pinataServerData.FinalRewards[i];
                // Assigning by key means a type listed twice keeps only its last amount.
                _finalRewards[valuableServerData.Type] = valuableServerData.Amount;
            }
        }

        public PinataData(PinataMockData pinataMockData)
        {
            TotalTapsCount = pinataMockData.TotalNumberOfTaps;
            // A zero or negative tap count returns here, leaving no taps and no final rewards.
            if (TotalTapsCount <= 0)
            {
                return;
            }

            for (var i = 0; i < TotalTapsCount; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so the cast only ever
                // sees 1 or 2.
                var rewardType = (MgapValuableType) Random.Range(1, 3);
                var tapRewardData = new PinataTapRewardData(rewardType, pinataMockData.RewardPerTap);
                _tapRewards.Add(tapRewardData);
            }

            // Non-positive amounts are skipped, so that type has no key in FinalRewards at all.
            if (pinataMockData.SpinsFinalReward > 0)
            {
                _finalRewards[MgapValuableType.Spins] = pinataMockData.SpinsFinalReward;
            }
            
            if (pinataMockData.CashFinalReward > 0)
            {
                _finalRewards[MgapValuableType.Cash] = pinataMockData.CashFinalReward;
            }
        }
        
        public int TotalTapsCount { get; private set; }
        public Dictionary<MgapValuableType, long> FinalRewards
        {
            get { return _finalRewards; }
        }

        public Dictionary<MgapValuableType, long> CollectedTapRewards
        {
            get { return _collectedTapRewards; }
        }
        
        public bool HasRemainingTaps
        {
            get { return _tapRewards != null && _tapRewards.Count > 0; }
        }

        public List<PinataTapRewardData> TapsDone
        {
            get { return _tapsDone; }
        }
        
        private readonly List<PinataTapRewardData> _tapRewards = new List<PinataTapRewardData>();
        private readonly List<PinataTapRewardData> _tapsDone = new List<PinataTapRewardData>();
        private readonly Dictionary<MgapValuableType, long> _finalRewards = new Dictionary<MgapValuableType, long>();
        private readonly Dictionary<MgapValuableType, long> _collectedTapRewards = new Dictionary<MgapValuableType, long>();

        public PinataTapRewardData GetNextTap()
        {
            if (!HasRemainingTaps)
            {
                return null;
            }

            var reward = _tapRewards.PopFirst();
            _tapsDone.Add(reward);
            // Amounts are summed per type, so two Cash taps of 50 leave Cash at 100.
            if (_collectedTapRewards.ContainsKey(reward.RewardType))
            {
                _collectedTapRewards[reward.RewardType] += reward.RewardAmount;
            }
            else
            {
                _collectedTapRewards[reward.RewardType] = reward.RewardAmount;
            }
                    
            return reward;
        }
    }
}
