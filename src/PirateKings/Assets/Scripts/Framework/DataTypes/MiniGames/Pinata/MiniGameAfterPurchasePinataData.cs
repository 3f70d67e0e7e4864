/*
 * Builds one after-purchase piñata game from server data. It keeps the piñatas in server order and
 * sums every tap reward and final reward into one total per valuable type. A counter,
 * CurrentPinataNumber, walks through the piñatas: MoveToNextPinata advances it, and CurrentPinata
 * reads the piñata it points at. The summed totals can be returned keyed by the valuable's name.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata
{
    /// <summary>
    /// One after-purchase piñata game as the server planned it: its piñatas in order, the time to
    /// play them and the whole reward the server granted for it.
    /// </summary>
    public class MiniGameAfterPurchasePinataData
    {
        /// <summary>
        /// Kept in the order of serverData.Pinatas, which sets the play order.
        /// </summary>
        private readonly List<PinataData> _pinatas = new List<PinataData>();
        /// <summary>
        /// Holds one running total per type across all piñatas, with no per-piñata split.
        /// </summary>
        private readonly Dictionary<MgapValuableType, long> _rewards = new Dictionary<MgapValuableType, long>();

        public MiniGameAfterPurchasePinataData(MgapPinataServerData serverData)
        {
            MiniGameId = serverData.MiniGameId;
            EconomyId = serverData.EconomyId;
            TotalDuration = serverData.DurationInSeconds;
            foreach (MgapPinataRewardServerData pinata in serverData.Pinatas)
            {
                _pinatas.Add(new PinataData(pinata));
                foreach (PinataTapServerData tap in pinata.TapRewards)
                {
                    // The reward for a tap group is its count multiplied by its per-tap reward.
                    // For example, 10 taps at 500 add 5000 to that type.
                    AddReward(tap.Type, tap.TapAmount * tap.RewardPerTap);
                }
                foreach (MgapValuableServerData finalReward in pinata.FinalRewards)
                {
                    AddReward(finalReward.Type, finalReward.Amount);
                }
            }
        }

        public int TotalDuration { get; private set; }
        public string MiniGameId { get; private set; }
        public int EconomyId { get; private set; }

        public int TotalPinatasCount
        {
            get { return _pinatas.Count; }
        }

        /// <summary>
        /// 1 for the first piñata shown; 0 before any.
        /// </summary>
        public int CurrentPinataNumber { get; private set; }

        public PinataData CurrentPinata
        {
            // The 1-based number maps to list index number minus one. Before the first move, the
            // getter returns null.
            get { return CurrentPinataNumber > 0 ? _pinatas[CurrentPinataNumber - 1] : null; }
        }

        public bool HasNextPinata
        {
            // With 3 piñatas this stays true until the third move sets the number to 3. The getter
            // indexes the list, so this check should be made before each move.
            get { return CurrentPinataNumber < TotalPinatasCount; }
        }

        public PinataData MoveToNextPinata()
        {
            CurrentPinataNumber++;
            return CurrentPinata;
        }

        /// <summary>
        /// The granted reward keyed by the valuable's name, e.g. {"Cash": 150000, "Spins": 20}.
        /// </summary>
        public IDictionary<string, long> ConvertRewardsDictionary()
        {
            var rewards = new Dictionary<string, long>();
            foreach (KeyValuePair<MgapValuableType, long> reward in _rewards)
            {
                // The key is the enum member's name as given by ToString.
                rewards[reward.Key.ToString()] = reward.Value;
            }
            return rewards;
        }

        private void AddReward(MgapValuableType type, long amount)
        {
            long total;
            // For a type not seen yet, TryGetValue leaves total at 0, so the first amount becomes
            // the starting total.
            _rewards.TryGetValue(type, out total);
            _rewards[type] = total + amount;
        }
    }
}
