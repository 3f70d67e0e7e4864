/*
 * Tracks which bet wheel of the race is selected and which reel slot the last spin landed on. The
 * selection starts at the default index when it is valid, else at 0, and SetBetIndex ignores
 * indexes outside the list, so the selection stays valid whenever there is at least one wheel.
 * CurrentBetReel, GetBetAmount and GetMaxSlotIndex all read the wheel at the selected index.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames.Race
{
    /// <summary>
    /// The race wheel's bets, the selected one (from the default) and the reel slot the last spin
    /// stopped on. Indexes are zero-based; -1 answers a bet or slot that is not there.
    /// </summary>
    public class RaceBetData
    {
        private readonly List<RaceBetWheelServerData> _betWheels;
        private readonly int _defaultBetIndex;
        private int _betIndex;
        private int _reelIndex;

        public RaceBetData(List<RaceBetWheelServerData> betWheels, int defaultBetIndex)
        {
            // A null list becomes empty; then every lookup answers null or -1, and GetMaxBetIndex
            // gives -1.
            _betWheels = betWheels ?? new List<RaceBetWheelServerData>();
            _defaultBetIndex = defaultBetIndex;
            // With three wheels and a default of 5, the selection starts at 0 while
            // GetDefaultBetAmount still answers -1.
            _betIndex = IsValidBetIndex(defaultBetIndex) ? defaultBetIndex : 0;
        }

        public List<RaceReelSlotData> CurrentBetReel
        {
            get { return IsValidBetIndex(_betIndex) ? _betWheels[_betIndex].Slots : null; }
        }

        public int GetBetIndex()
        {
            return _betIndex;
        }

        public int GetMaxBetIndex()
        {
            return _betWheels.Count - 1;
        }

        public int GetReelIndex()
        {
            return _reelIndex;
        }

        public int GetMaxSlotIndex()
        {
            List<RaceReelSlotData> reel = CurrentBetReel;
            int maxIndex = -1;
            // Finds the slot with the highest WinAmount. The strict comparison keeps the first of
            // equal maxima, so win amounts 10, 40, 40 give 1.
            for (int i = 0; reel != null && i < reel.Count; i++)
            {
                if (maxIndex == -1 || reel[i].WinAmount > reel[maxIndex].WinAmount)
                {
                    maxIndex = i;
                }
            }
            return maxIndex;
        }

        public long GetDefaultBetAmount()
        {
            return IsValidBetIndex(_defaultBetIndex) ? _betWheels[_defaultBetIndex].BetAmount : -1;
        }

        public long GetBetAmount()
        {
            return IsValidBetIndex(_betIndex) ? _betWheels[_betIndex].BetAmount : -1;
        }

        public void SetBetIndex(int betIndex)
        {
            if (IsValidBetIndex(betIndex))
            {
                _betIndex = betIndex;
            }
        }

        public void SetReelIndex(int reelIndex)
        {
            // Stored as given, with no range check against the current reel.
            _reelIndex = reelIndex;
        }

        private bool IsValidBetIndex(int index)
        {
            return index >= 0 && index < _betWheels.Count;
        }
    }
}
