/*
 * Builds the wheel bet tiers from the bet wheels data in the login response and tracks which
 * multiplier the player has selected. InitializeOnStart subscribes to spin responses and then
 * calls LoginBootstrap. LoginBootstrap decides whether cash-bomb slots survive. With the bet
 * wheels flag on, it builds one tier per wheel; with the flag off, it keeps the first wheel as a
 * single tier reported as 1x. It then restores the saved bet and redraws the bet controls and
 * wheel. Raise and lower requests cycle through the tiers and change the current bet at once, but
 * saving, change logging and the wheel animation wait for a 0.2-second throttle to settle. Each
 * valid spin response becomes a spin-end analytics event built from the current tier's slot
 * economy.
 */
namespace PirateKings.Framework.Services
{
    using System;
    using System.Linq;
    using Assets.Scripts.Framework.Helpers;
    using Assets.Scripts.Framework.Services;
    using Collections.Definitions;
    using DataTypes;
    using DataTypes.MiniGames.BombStrike;
    using Framework.DataTypes.Tournaments;
    using Framework.GameElements;
    using MideRel.Extensions;
    using RSG;
    using UniRx;
    using Web_Service.ServerObjects.DataObjects;
    using Web_Service.ServerObjects.Wheel;

    public class WheelBetsController : IWheelBetsController, IInitializedOnStartService, IDisposable
    {
        /// <summary>
        /// Seconds of quiet the bet-change stream waits before committing. For example, three taps
        /// 0.1 s apart produce one commit, made 0.2 s after the last tap.
        /// </summary>
        private const float APPLY_BET_THROTTLE_DELAY = 0.2f;
        private const int DEFAULT_MULTIPLIER = 1;
        private const int DEFAULT_SPINS_COST = 1;

        /// <summary>
        /// One tier per bet wheel, in server order. It is assigned only while the bet wheels flag
        /// is on, so it stays null if the flag was off at every apply. GetCurrentMaxMultiplier,
        /// GetSpinsCostForMultiplier and TryGetMultiplierByIndex all handle null.
        /// </summary>
        private WheelBetMultiplier[] _wheelBetMultipliers;

        /// <summary>
        /// Highest valid tier index and the wrap point for GetNextIndex and GetPreviousIndex; with
        /// three tiers it is 2.
        /// </summary>
        private int _currentMaximumIndex = 0;
        /// <summary>
        /// Carries each multiplier chosen with the raise or lower buttons into the throttle set up
        /// in the constructor.
        /// </summary>
        private readonly Subject<int> _changeBetRequestsStream;

        /// <summary>
        /// Last committed multiplier. It is restored from save at login, replaced after each
        /// throttled change, and forced to 1 by SetNewWheelPrices and ResetToFirstMultiplier.
        /// </summary>
        private int _lastMultiplierUsed = DEFAULT_MULTIPLIER;

        private bool _isWheelBetFeatureFlagOn = false;
        /// <summary>
        /// Multiplier in force before the last committed change. It starts at 0, so BetWasIncreased
        /// reads true for any positive bet until a change is committed.
        /// </summary>
        private int _previousMultiplier;

        /// <summary>
        /// Raised by SetMultiplier and SetNoMultiplier as soon as the current tier changes, before
        /// any throttle delay.
        /// </summary>
        public event Action<WheelBetMultiplier> BetMultiplierChanged;

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public IPirateKingsSpinBetControls PkSpinBetControls { get; set; }

        [Inject]
        public IPirateKingsWheel PkWheel { get; set; }

        /// <summary>
        /// Highest multiplier among the tiers, recomputed on every read; 0 when there are no tiers.
        /// </summary>
        public int CurrentMaxBetMultiplier
        {
            get
            {
                return GetCurrentMaxMultiplier(_wheelBetMultipliers);
            }
        }

        /// <summary>
        /// For example, a previous multiplier of 2 and a current bet of 5 gives true; equal values
        /// give false.
        /// </summary>
        private bool BetWasIncreased
        {
            get
            {
                return _previousMultiplier < CurrentBetMultiplier;
            }
        }
        private int CurrentMultiplierIndex { get; set; }
        public int CurrentBetMultiplier { get; private set; }
        public WheelBetMultiplier CurrentWheelBetMultiplier { get; private set; }

        public WheelBetsController()
        {
            _changeBetRequestsStream = new Subject<int>();
            // Throttle forwards only the last value once 0.2 s pass without a new one, so a burst
            // of taps commits a single time.
            _changeBetRequestsStream.Throttle(TimeSpan.FromSeconds(APPLY_BET_THROTTLE_DELAY)).Subscribe(OnThrotthledUpdateBetRequest);
        }

        public void Dispose()
        {
            UnsubscribeFromSpinEvents();
            UnsubscribeFromBetControlsEvents();
        }

        public void InitializeOnStart()
        {
            // LoginBootstrap dereferences the stored login response straight away, so that
            // response must already be set when this runs.
            SubscribeToSpinEvents();
            LoginBootstrap(LoginResponseContainer.LoginResponse);
        }

        public void LoginBootstrap(LoginResponse loginResponse)
        {
            var betWheelsData = loginResponse.BetWheelsData;
            int minIslandLevel = betWheelsData.BetWheelsMinIslandlevel;
            // Bomb strike counts as active only if its flag is on and the player's island level
            // reaches min_bs_island_level. A missing Variables object or a missing island image
            // makes it inactive.
            bool actualIsBombStrikeOn = GetIsBombStrikeFeatureOn(loginResponse) && !GetIsBombStrikeFeatureLocked(loginResponse);

            // Read before the branch below, because ApplyBetWheelsData, SetMultiplier and
            // LoadLastBetOrDefault all branch on this flag.
            _isWheelBetFeatureFlagOn = GetIsWheelBetFeatureOn(loginResponse);

            // While bomb strike is not active, cash-bomb slots are turned into plain cash slots
            // before the tiers are built.
            if (!actualIsBombStrikeOn)
            {
                ApplyBetWheelsDataWithoutCashBomb(loginResponse);
            }
            else
            {
                ApplyBetWheelsData(_isWheelBetFeatureFlagOn, betWheelsData, minIslandLevel);
            }

            // Falls back to 1 when the flag is off or the saved multiplier matches no tier.
            _lastMultiplierUsed = LoadLastBetOrDefault(_wheelBetMultipliers);

            SetMultiplier(_lastMultiplierUsed);
            // Drawn without effects, so the restored bet shows up immediately.
            InstantUpdateGameElements(false);
        }

        /// <summary>
        /// Works on the result of Clone(). Every slot whose type lower-cases to cashbomb is
        /// rewritten to cash, and the tiers are then built from that copy.
        /// </summary>
        private void ApplyBetWheelsDataWithoutCashBomb(LoginResponse loginResponse)
        {
            var betWheelsData = loginResponse.BetWheelsData;

            BetWheelsData bWheelsDataCloned = betWheelsData.Clone();

            //// replace cashbomb on slot by CashSlot
            for (int i = 0; i < bWheelsDataCloned.Wheels.Length; i++)
            {
                BetWheel wheel = bWheelsDataCloned.Wheels[i];

                foreach (WheelEconomyDataSlot wheelSlot in wheel.Wheel.Slots)
                {
                    var slotType = wheelSlot.Type.ToLower();
                    if (slotType == "cashbomb")
                    {
                        //// set as cash
                        wheelSlot.Type = "cash";
                    }
                }
            }

            ApplyBetWheelsData(_isWheelBetFeatureFlagOn, bWheelsDataCloned, bWheelsDataCloned.BetWheelsMinIslandlevel);
        }

        /// <summary>
        /// Called at login, by SetNewWheelPrices and by ApplyDefaultBetWheelsData. With the flag
        /// on, it rebuilds the tiers and sets the lock state; otherwise it disables the controls
        /// and keeps only the first wheel.
        /// </summary>
        private void ApplyBetWheelsData(bool isFeatureFlagOn, BetWheelsData betWheelsData, int minIslandLevel)
        {
            if (isFeatureFlagOn)
            {
                _wheelBetMultipliers = CreateMultipliersFromBetsData(betWheelsData);
                _currentMaximumIndex = _wheelBetMultipliers.Length - 1;

                PkSpinBetControls.EnableBetControls();

                bool isBetWheelFeatureLocked = GetIsWheelBetFeatureLocked(minIslandLevel);
                if (isBetWheelFeatureLocked)
                {
                    PkSpinBetControls.LockBetControls();
                }
                else
                {
                    PkSpinBetControls.UnlockBetControls();
                    // Raise and lower handlers are attached only in the unlocked branch.
                    SubscribeToBetControlsEvents();
                }
            }
            else
            {
                PkSpinBetControls.DisableBetControls();
                var firstWheelIndex = 0;
                // Only the first wheel is used. Its BetMultiplier goes into the tier, but
                // SetNoMultiplier still reports the bet as 1.
                var firstWheelBetConfig = betWheelsData.Wheels[firstWheelIndex];
                var wheelDataMultiplier = new WheelBetMultiplier(
                    firstWheelBetConfig.BetMultiplier,
                    firstWheelBetConfig.SpinCost,
                    firstWheelBetConfig.Wheel.Slots);
                // This branch leaves _wheelBetMultipliers untouched, so it keeps whatever an
                // earlier flag-on apply built, or null.
                SetNoMultiplier(wheelDataMultiplier);
            }
        }

        private bool GetIsWheelBetFeatureOn(LoginResponse loginResponse)
        {
            bool isDataValid = loginResponse != null && loginResponse.Variables != null;
            // A null response or a null Variables object reads as flag off.
            return isDataValid ? loginResponse.Variables.bet_wheels_featureflag : false;
        }

        private bool GetIsBombStrikeFeatureOn(LoginResponse loginResponse)
        {
            bool isDataValid = loginResponse != null && loginResponse.Variables != null;
            return isDataValid ? loginResponse.Variables.is_bs_enabled : false;
        }

        private bool GetIsBombStrikeFeatureLocked(LoginResponse loginResponse)
        {
            bool isDataValid = loginResponse != null && loginResponse.Variables != null;
            if (!isDataValid)
            {
                // Missing data counts as locked, which keeps bomb strike inactive.
                return true;
            }

            int minBombStrikeLevel = loginResponse.Variables.min_bs_island_level;
            bool isBombStrikeAvailable = CkmClient.LatestPlayerIslandImage != null
                && CkmClient.LatestPlayerIslandImage.Level >= minBombStrikeLevel;
            return !isBombStrikeAvailable;
        }

        private bool GetIsWheelBetFeatureLocked(int minIslandLevel)
        {
            if (CkmClient.LatestPlayerIslandImage == null)
            {
                // With no island image yet, the bet controls stay locked.
                return true;
            }

            int currentIslandLevel = CkmClient.LatestPlayerIslandImage.Level;

            // For example, island level 4 with a minimum of 5 is locked; level 5 is not.
            return currentIslandLevel < minIslandLevel;
        }

        /// <summary>
        /// Applies the data as given, without the cashbomb-to-cash rewrite, and neither changes the
        /// current tier nor redraws the UI. The 1 stored below is what the next
        /// ApplyDefaultBetWheelsData reselects, and it is the baseline for the next change log.
        /// </summary>
        public void SetNewWheelPrices(BetWheelsData newBetWheelsData)
        {
            ApplyBetWheelsData(_isWheelBetFeatureFlagOn, newBetWheelsData, newBetWheelsData.BetWheelsMinIslandlevel);

            //// always set to 1x after a wheel spin
            _lastMultiplierUsed = DEFAULT_MULTIPLIER;
        }

        /// <summary>
        /// Rebuilds from the stored login response without the cashbomb rewrite that LoginBootstrap
        /// may apply, then reselects _lastMultiplierUsed and redraws without effects.
        /// </summary>
        public void ApplyDefaultBetWheelsData()
        {
            var loginData = LoginResponseContainer.LoginResponse;
            var betWheelsData = loginData.BetWheelsData;
            int minIslandLevel = betWheelsData.BetWheelsMinIslandlevel;

            ApplyBetWheelsData(_isWheelBetFeatureFlagOn, betWheelsData, minIslandLevel);

            SetMultiplier(_lastMultiplierUsed);
            InstantUpdateGameElements(false);
        }

        public void ResetToDefaultBet(bool fakeUi)
        {
            // Has an effect only with the flag on, and unlike ResetToFirstMultiplier it leaves
            // _lastMultiplierUsed unchanged.
            SetMultiplier(DEFAULT_MULTIPLIER);
            if (fakeUi)
            {
                FakeDefaultBetUi();
            }
        }

        /// <summary>
        /// Shows a 1x badge and strips the segment badges on the wheel without changing the
        /// selected tier; the controls show CurrentBetMultiplier as it stands.
        /// </summary>
        public void FakeDefaultBetUi()
        {
            PkSpinBetControls.SetSpinBetMultiplier(CurrentBetMultiplier, false);
            PkWheel.SetMultiplierBadge(DEFAULT_MULTIPLIER, false, _isWheelBetFeatureFlagOn);
            PkWheel.FakeBadgeRemovalOnSegments();
        }

        public void SyncWheelVisualAfterSwitch()
        {
            InstantUpdateGameElements(false);
        }

        /// <summary>
        /// Also resets _lastMultiplierUsed, so a later ApplyDefaultBetWheelsData keeps 1x. No UI
        /// redraw happens here.
        /// </summary>
        public void ResetToFirstMultiplier()
        {
            _lastMultiplierUsed = 1;
            SetMultiplier(1);
        }

        /// <summary>
        /// Promise.All starts the controls update and the wheel update together. BetWasIncreased
        /// tells the wheel the direction of the last committed change.
        /// </summary>
        private void InstantUpdateGameElements(bool withEffects)
        {
            //// parallel UI update of a numbers
            Promise.All
                (
                    PkSpinBetControls.SetSpinBetMultiplier(CurrentBetMultiplier, withEffects),
					PkWheel.UpdateWheel(CurrentWheelBetMultiplier, withEffects, BetWasIncreased, _isWheelBetFeatureFlagOn))
                .Done();
        }

        /// <summary>
        /// Selects the first tier whose multiplier equals the argument, or tier 0 if none does. For
        /// example, with tiers 1, 2 and 5, a request for 3 selects 1x. With the flag off, nothing
        /// changes and no event fires.
        /// </summary>
        private void SetMultiplier(int multiplier)
        {
            if (_isWheelBetFeatureFlagOn)
            {
                CurrentMultiplierIndex = GetMultiplierIndexForBetMultiplier(_wheelBetMultipliers, multiplier);
                CurrentWheelBetMultiplier = _wheelBetMultipliers[CurrentMultiplierIndex];
                CurrentBetMultiplier = CurrentWheelBetMultiplier.Multiplier;

                BetMultiplierChanged.SafeInvoke(CurrentWheelBetMultiplier);
            }
        }

        /// <summary>
        /// Used when the flag is off. The given tier becomes current at index 0, with the bet
        /// pinned to 1.
        /// </summary>
        private void SetNoMultiplier(WheelBetMultiplier wheelBetMultiplier)
        {
            CurrentMultiplierIndex = 0;
            CurrentWheelBetMultiplier = wheelBetMultiplier;
            CurrentBetMultiplier = DEFAULT_MULTIPLIER;

            BetMultiplierChanged.SafeInvoke(CurrentWheelBetMultiplier);
        }

        private int GetCurrentMaxMultiplier(WheelBetMultiplier[] wheelBetMultipliers)
        {
            if (wheelBetMultipliers != null && wheelBetMultipliers.Length > 0)
            {
                // For example, tiers 1, 2 and 5 give 5.
                return wheelBetMultipliers.Max((m) => m.Multiplier);
            }
            else
            {
                return 0;
            }
        }

        private void SubscribeToSpinEvents()
        {
            // Removing the handler before adding it keeps exactly one subscription, even if this
            // runs more than once.
            CkmClient.SpinWheelResponse -= OnSpinWheelResponseReceived;
            CkmClient.SpinWheelResponse += OnSpinWheelResponseReceived;
        }

        private void UnsubscribeFromSpinEvents()
        {
            CkmClient.SpinWheelResponse -= OnSpinWheelResponseReceived;
        }

        private void SubscribeToBetControlsEvents()
        {
            // ApplyBetWheelsData can run many times, so removing first stops duplicate raise and
            // lower handlers from piling up.
            PkSpinBetControls.IncreaseBetRequest -= OnRaiseBetRequested;
            PkSpinBetControls.IncreaseBetRequest += OnRaiseBetRequested;

            PkSpinBetControls.DecreaseBetRequest -= OnDeclineBetRequested;
            PkSpinBetControls.DecreaseBetRequest += OnDeclineBetRequested;
        }

        private void UnsubscribeFromBetControlsEvents()
        {
            PkSpinBetControls.IncreaseBetRequest -= OnRaiseBetRequested;
            PkSpinBetControls.DecreaseBetRequest -= OnDeclineBetRequested;
        }

        /// <summary>
        /// Steps to the next tier, wrapping from the last tier to the first.
        /// </summary>
        private void OnRaiseBetRequested()
        {
            int nextIndex = GetNextIndex();
            SetMultiplierByIndex(nextIndex, true);
        }

        /// <summary>
        /// Steps to the previous tier, wrapping from the first tier to the last.
        /// </summary>
        private void OnDeclineBetRequested()
        {
            int prevIndex = GetPreviousIndex();
            SetMultiplierByIndex(prevIndex, true);
        }

        /// <summary>
        /// State and the BetMultiplierChanged event update at once. The throttle stream is fed only
        /// after the controls finish their animated update. The return value tells whether the
        /// index held a tier.
        /// </summary>
        private bool SetMultiplierByIndex(int betIndex, bool withEffect)
        {
            int nextMulti;
            bool hasValue = TryGetMultiplierByIndex(_wheelBetMultipliers, betIndex, out nextMulti);
            if (hasValue)
            {
                SetMultiplier(nextMulti);
                PkSpinBetControls.SetSpinBetMultiplier(nextMulti, withEffect).Done(() =>
                {
                    _changeBetRequestsStream.OnNext(nextMulti);
                });
            }
            return hasValue;
        }

        /// <summary>
        /// Runs once per settled burst, with the burst's final multiplier.
        /// </summary>
        private void OnThrotthledUpdateBetRequest(int multiplier)
        {
            SaveManager.LastBetMultiplier = multiplier;
            OnBetMultiplierChanged(multiplier);
            // Must follow OnBetMultiplierChanged, which sets the _previousMultiplier that
            // BetWasIncreased reads.
            PkWheel.UpdateWheel(CurrentWheelBetMultiplier, true, BetWasIncreased, _isWheelBetFeatureFlagOn);
        }

        private int GetNextIndex()
        {
            int next = CurrentMultiplierIndex;
            // For example, with tiers at indexes 0 to 2, index 2 wraps to 0 and index 1 moves to
            // 2.
            if ((next + 1) > _currentMaximumIndex)
            {
                next = 0;
            }
            else
            {
                ++next;
            }
            return next;
        }

        private int GetPreviousIndex()
        {
            int prev = CurrentMultiplierIndex;
            // For example, index 0 wraps to _currentMaximumIndex and index 2 moves to 1.
            if ((prev - 1) < 0)
            {
                prev = _currentMaximumIndex;
            }
            else
            {
                --prev;
            }
            return prev;
        }

        /// <summary>
        /// Returns 0 with false for null or empty tiers, and -1 with false for an index outside the
        /// array, including negative ones.
        /// </summary>
        private bool TryGetMultiplierByIndex(WheelBetMultiplier[] multipliers, int index, out int multiplier)
        {
            if (multipliers == null || multipliers.Length == 0)
            {
                multiplier = 0;
                return false;
            }

            for (int i = 0; i < multipliers.Length; i++)
            {
                if (i == index)
                {
                    multiplier = multipliers[i].Multiplier;
                    return true;
                }
            }

            multiplier = -1;
            return false;
        }

        /// <summary>
        /// Keeps the server's wheel order, which is the order the raise and lower buttons step
        /// through. Null data yields an empty array.
        /// </summary>
        private WheelBetMultiplier[] CreateMultipliersFromBetsData(BetWheelsData betsData)
        {
            if (betsData == null)
            {
                return new WheelBetMultiplier[0];
            }

            WheelBetMultiplier[] multipliers = new WheelBetMultiplier[betsData.Wheels.Length];
            for (int i = 0; i < betsData.Wheels.Length; i++)
            {
                BetWheel bw = betsData.Wheels[i];
                multipliers[i] = new WheelBetMultiplier(bw.BetMultiplier, bw.SpinCost, bw.Wheel.Slots);
            }

            return multipliers;
        }

        /// <summary>
        /// The first match wins if multipliers repeat; no match, or no tiers, gives index 0.
        /// </summary>
        private int GetMultiplierIndexForBetMultiplier(WheelBetMultiplier[] multipliers, int betMultiplier)
        {
            int returnIndex = 0; // default on 1x

            if (multipliers == null || multipliers.Length == 0)
            {
                return returnIndex;
            }

            for (int i = 0; i < multipliers.Length; i++)
            {
                if (multipliers[i].Multiplier == betMultiplier)
                {
                    returnIndex = i;
                    break;
                }
            }

            return returnIndex;
        }

        /// <summary>
        /// For example, a saved 10 with tiers 1, 2 and 5 returns 1, while a saved 2 returns 2.
        /// </summary>
        private int LoadLastBetOrDefault(WheelBetMultiplier[] existingMultipliers)
        {
            //// if feature is OFF, default is 1x
            if (_isWheelBetFeatureFlagOn)
            {
                int lastBetMultiplier = SaveManager.LastBetMultiplier;
                foreach (var wheelBetMultiplier in existingMultipliers)
                {
                    if (wheelBetMultiplier.Multiplier == lastBetMultiplier)
                    {
                        return lastBetMultiplier;
                    }
                }
            }
            return DEFAULT_MULTIPLIER;
        }

        private void OnSpinWheelResponseReceived(SpinWheelResponse spinResponse)
        {
            // Null or invalid responses produce no analytics.
            if (spinResponse == null || !spinResponse.IsValid)
            {
                return;
            }

            bool isBSFeatureEnabled = LoginResponseContainer.IsBombStrikeFeatureEnabled;
            bool sendJdpEverySpinEnd = LoginResponseContainer.IsSendJdpEverySpinEndEnabled;

            int spinBetMultiplier = spinResponse.Multiplier;
            // The cost comes from the tier that matches the multiplier the server reports, not
            // from the current tier.
            int spinsCost = GetSpinsCostForMultiplier(spinBetMultiplier, _wheelBetMultipliers);
            // The slot lookup, unlike the cost, uses whichever tier is current on this client when
            // the response arrives.
            WheelSegmentEconomy slotEconomy = CurrentWheelBetMultiplier.GetEconomyById(spinResponse.SlotId);
            WheelEconomyType slotEconomyType = slotEconomy.EconomyType;
            long slotEconomyAmount = slotEconomy.Parameter1;

            //// get bomb data if necessary
            string bombType = string.Empty;
            int bombAmount = 0;
            string pirateAvatarId = string.Empty;

            // Bomb data is used only when bomb strike is enabled, the slot is a cash bomb and the
            // response carries a bomb delta. In that case the logged amount becomes the delta
            // amount, and bombAmount becomes the value UpdateBombsBalance returns.
            if (isBSFeatureEnabled && slotEconomy.EconomyType == WheelEconomyType.CashBomb
                && spinResponse.BombDeltaBalance != null)
            {
                var bombData = new BombData(spinResponse.BombDeltaBalance);
                bombAmount = MideRel.JellyServiceLocator.BombStrikeService.UpdateBombsBalance(bombData.Type, bombData.Amount);
                slotEconomyAmount = bombData.Amount;
                bombType = bombData.Type.ToString();
            }

            //// get golden wedges data - if necessary
            int currentTournamentPointsSpent = -1; //// null
            // Only golden slots look up tournament points; every other slot logs -1.
            if (slotEconomyType == WheelEconomyType.Golden)
            {
                TournamentsHelper.TryGetTournamentPointsEarnedByActionType(spinResponse, TournamentActionName.GoldenWedge, out currentTournamentPointsSpent);
            }

            //// optimize out of spin funnel data spike
            bool isGranularOutOfSpinSpike = spinBetMultiplier > 1 || sendJdpEverySpinEnd;

            WinnersWheelSpinResultData wheelWinnerData = spinResponse.WinnersWheelData;

            if (spinResponse.CollectiblesTriggerData != null && !spinResponse.CollectiblesTriggerData.Packs.IsNullOrEmpty())
            {
                // Only the first pack's id is logged.
                pirateAvatarId = spinResponse.CollectiblesTriggerData.Packs.FirstOrDefault().PackId;
            }

            // A 1x spin is logged only when the send-every-spin-end switch is on; any higher
            // multiplier is always logged.
            if (isGranularOutOfSpinSpike)
            {
                AnalyticsManager.LogSpinEnd(spinBetMultiplier,
                                            spinsCost,
                                            slotEconomyType,
                                            slotEconomyAmount,
                                            CurrentMaxBetMultiplier,
                                            bombType,
                                            bombAmount,
                                            pirateAvatarId,
                                            currentTournamentPointsSpent,
                                            wheelWinnerData);
            }
        }

        /// <summary>
        /// Returns 1 when there are no tiers or none matches. For example, multiplier 3 with tiers
        /// 1, 2 and 5 costs 1.
        /// </summary>
        private int GetSpinsCostForMultiplier(int multiplier, WheelBetMultiplier[] multipliers)
        {
            if (multipliers == null)
            {
                return DEFAULT_SPINS_COST;
            }

            WheelBetMultiplier wbm = multipliers.FirstOrDefault((wbc) => wbc.Multiplier == multiplier);
            return wbm == null ? DEFAULT_SPINS_COST : wbm.SpinsCost;
        }

        /// <summary>
        /// Moves the last committed multiplier into _previousMultiplier before storing the new one.
        /// An unchanged multiplier is not logged, and it leaves BetWasIncreased false.
        /// </summary>
        private void OnBetMultiplierChanged(int multiplier)
        {
            _previousMultiplier = _lastMultiplierUsed;
            _lastMultiplierUsed = multiplier;
            if (_previousMultiplier == _lastMultiplierUsed)
            {
                return;
            }

            AnalyticsManager.LogMultiplierChanged(_previousMultiplier, _lastMultiplierUsed, CurrentMaxBetMultiplier);
        }
    }
}
