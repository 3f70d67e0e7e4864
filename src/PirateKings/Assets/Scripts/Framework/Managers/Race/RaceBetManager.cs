/*
 * Connects the race bet view to a RaceBetData. PostConstruct subscribes to the view's increase,
 * decrease and spin-release events, and SetupBetValues must run before any of them fire, because
 * each handler reads BetData. A bet change steps the index by one within 0..GetMaxBetIndex and
 * refreshes the reel values and the button locks. Stopping a spin maps a slot id to its position
 * in the current reel and stores that position in the data, where ImmediateStopSpin reads it
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.Signals.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
    /// <summary>
    /// Runs the race wheel's bets: the up and down buttons move between the bets (locked at the
    /// ends) and a spin bets the selected amount. While input is locked neither does anything.
    /// </summary>
    public class RaceBetManager : IRaceBetManager
    {
        [Inject]
        public IRaceBetView BetView { get; set; }

        [Inject]
        public SpinRaceCompetitionWheelSignal SpinRaceCompetitionWheelSignal { get; set; }

        /// <summary>
        /// Set by LockInput; while set, bet changes and the spin signal do nothing.
        /// </summary>
        public bool IsInputLockEnabled { get; private set; }

        public RaceBetData BetData { get; private set; }

        [PostConstruct]
        public void PostConstruct()
        {
            BetView.BetIncreased += OnBetIncreased;
            BetView.BetDecreased += OnBetDecreased;
            BetView.RaceSpinPointerReleased += OnSpinReleased;
        }

        public void SetupBetValues(RaceBetData data)
        {
            BetData = data;
            // The view gets the bet amount and the win amounts of the current bet's reel.
            BetView.SetupReelValues(BetData.GetBetAmount(), GetReelValues());
            BetView.SetWheelIndex(BetData.GetBetIndex());
            UpdateBetButtons();
        }

        public void StartSpin()
        {
            BetView.StartSpin();
        }

        public IPromise StopSpin(int index)
        {
            List<RaceReelSlotData> reel = BetData.CurrentBetReel;
            // The position of the slot whose SlotId matches, or -1 when there is no reel or no
            // match; that -1 is then stored and passed to the view.
            int reelIndex = reel == null ? -1 : reel.FindIndex(slot => slot.SlotId == index);
            BetData.SetReelIndex(reelIndex);
            return BetView.StopSpin(reelIndex);
        }

        public IPromise ImmediateStopSpin()
        {
            // Stops on the reel index the last StopSpin stored.
            return BetView.StopSpin(BetData.GetReelIndex());
        }

        public void LockInput()
        {
            IsInputLockEnabled = true;
        }

        public void UnlockInput()
        {
            IsInputLockEnabled = false;
        }

        private void OnBetIncreased()
        {
            ChangeBet(1);
        }

        private void OnBetDecreased()
        {
            ChangeBet(-1);
        }

        private void ChangeBet(int step)
        {
            // Example: at index 0 with a max of 3, decreasing gives -1 and is ignored, while
            // increasing gives 1 and goes through.
            int betIndex = BetData.GetBetIndex() + step;
            if (IsInputLockEnabled || betIndex < 0 || betIndex > BetData.GetMaxBetIndex())
            {
                return;
            }

            BetData.SetBetIndex(betIndex);
            BetView.SetWheelIndex(betIndex);
            // step > 0 tells the view which way the bet moved.
            BetView.UpdateReelValues(BetData.GetBetAmount(), GetReelValues(), step > 0);
            UpdateBetButtons();
        }

        private void OnSpinReleased()
        {
            if (!IsInputLockEnabled)
            {
                // The signal carries the bet amount, not its index.
                SpinRaceCompetitionWheelSignal.Dispatch(BetData.GetBetAmount());
            }
        }

        private List<int> GetReelValues()
        {
            List<RaceReelSlotData> reel = BetData.CurrentBetReel;
            // Win amounts in reel order, or an empty list when there is no reel.
            return reel == null ? new List<int>() : reel.Select(slot => slot.WinAmount).ToList();
        }

        private void UpdateBetButtons()
        {
            // Increase unlocks below the max index and decrease above zero, so with a single bet
            // both stay locked.
            if (BetData.GetBetIndex() < BetData.GetMaxBetIndex())
            {
                BetView.SetIncreaseBetButtonUnlocked();
            }
            else
            {
                BetView.SetIncreaseBetButtonLocked();
            }

            if (BetData.GetBetIndex() > 0)
            {
                BetView.SetDecreaseBetButtonUnlocked();
            }
            else
            {
                BetView.SetDecreaseBetButtonLocked();
            }
        }
    }
}
