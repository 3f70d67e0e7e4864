/*
 * Runs the claim-gifts screen. On each enable it shows a loading state, requests the player's
 * gifts, and then either shows an empty state or adds one item per displayable gift, one per
 * frame. Claim results from the gifting bus animate the status bar through one queue per resource,
 * so cash, spins and slot coins each play one at a time in arrival order. The view's
 * ClaimAnimationEnded event pulls the next amount. Shields raise the game manager's count up to
 * three, and card packs drop all pending animations. A request id and a closed flag stop late
 * responses and animations from touching a screen that was closed or reopened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.GUI;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Facebook;
using PirateKings.Framework.DataTypes.Store;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views.Gifting;
using PirateKings.Game.Events;
using PirateKings.Managers.Friends;
using PirateKings.Managers.Gifting;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Mediators.Gifting
{
    public class ClaimGiftsMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public IPirateKingsFacebook FacebookManager { get; set; }

        [Inject]
        public IGiftingEventBus GiftingEvents { get; set; }

        [Inject]
        public ITopWoodBar TopWoodBar { get; set; }

        [Inject]
        public ClaimGiftsView View { get; set; }

        [Inject]
        public IGiftingManager GiftingManager { get; set; }

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public SlotMachine SlotMachine { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public GameManager GameManager { get; set; }

        [Inject]
        public IFriendsManager FriendsManager { get; set; }

        /// <summary>
        /// Cap applied when claimed shields are added. For example, 2 held plus 2 claimed sets 3,
        /// not 4.
        /// </summary>
        private const int MAX_SHIELDS = 3;

        /// <summary>
        /// Set by the ribbon close button and cleared on enable. While it is set, claim results and
        /// queued animations are dropped.
        /// </summary>
        private bool _isClosed;

        /// <summary>
        /// Identifies the latest gift list request. Responses from older requests are ignored.
        /// </summary>
        private int _giftsRequestId;

        /// <summary>
        /// Pending claimed amounts per resource. An amount plays at once if its animation is idle;
        /// otherwise it waits for ClaimAnimationEnded.
        /// </summary>
        private Queue<int> _claimCashAnimationQueue = new Queue<int>();
        private Queue<int> _claimSpinsAnimationQueue = new Queue<int>();
        private Queue<int> _claimDailyCoinsQueue = new Queue<int>();

        #region Overrides

        public override void OnRegister()
        {
            base.OnRegister();
            // Also called from OnEnabled. The remove-then-add pattern keeps each handler attached
            // once.
            SubscribeToGiftingEvents();
        }

        public override void OnEnabled()
        {
            base.OnEnabled();
            // Reset before SetInitialState so the gifts response callback is not rejected as
            // belonging to a closed screen.
            _isClosed = false;
            SetInitialState();
            SubscribeTopBarToEvents();
            SubscribeToGiftingEvents();
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            ClearAnimationQueues();
            // Bumping the id makes any gift request still in flight return without touching the
            // view that is cleared next.
            _giftsRequestId++;
            View.ClearGiftData();
            UnsubscribeFromGiftingEvents();
            UnsubscribeFromTopBarEvents();
            UnsubscribeFromViewEvents();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ClearAnimationQueues();
            UnsubscribeFromGiftingEvents();
        }

        #endregion Overrides

        #region Subscriptions

        /// <summary>
        /// Subscribe to TopWoodBar ribbon and woodbar button click events
        /// </summary>
        private void SubscribeTopBarToEvents()
        {
            TopWoodBar.RibbonButtonClicked -= OnCloseClaimGiftsViewRequested;
            TopWoodBar.RibbonButtonClicked += OnCloseClaimGiftsViewRequested;
            TopWoodBar.WoodbarButtonClicked -= OnWoodbarButtonClicked;
            TopWoodBar.WoodbarButtonClicked += OnWoodbarButtonClicked;
        }

        private void OnWoodbarButtonClicked(int buttonIndex)
        {
            // Any wood bar button other than index 1 stops the status bar animation at once; index
            // 1 leaves it running.
            if (buttonIndex != 1)
            {
                View.PlayerStatusStatusBar.ImmediateStop();
            }
        }

        private void UnsubscribeFromTopBarEvents()
        {
            TopWoodBar.RibbonButtonClicked -= OnCloseClaimGiftsViewRequested;
        }

        private void SubscribeToGiftingEvents()
        {
            GiftingEvents.GiftClaimed -= OnGiftClaimed;
            GiftingEvents.GiftClaimed += OnGiftClaimed;

            GiftingEvents.AttempToClaimForthShield -= OnAttemptToClaimForthShield;
            GiftingEvents.AttempToClaimForthShield += OnAttemptToClaimForthShield;
        }

        private void UnsubscribeFromGiftingEvents()
        {
            GiftingEvents.GiftClaimed -= OnGiftClaimed;
        }

        private void SubscribeToViewEvents()
        {
            View.PlayerStatusStatusBar.ClaimAnimationEnded -= OnClaimAnimationEnded;
            View.PlayerStatusStatusBar.ClaimAnimationEnded += OnClaimAnimationEnded;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.PlayerStatusStatusBar.ClaimAnimationEnded -= OnClaimAnimationEnded;
        }

        #endregion Subscriptions

        #region Actions

        private void OnCloseClaimGiftsViewRequested()
        {
            // Queues are emptied and the flag is set before the view closes, so any later
            // ClaimAnimationEnded or claim result has nothing to play.
            ClearAnimationQueues();
            _isClosed = true;
            View.Close();
            CoroutineService.StartCoroutine(TopWoodBar.Close(string.Empty));
            AnalyticsManager.LogGiftScreenClose();
        }

        private void ClearAnimationQueues()
        {
            _claimCashAnimationQueue.Clear();
            _claimSpinsAnimationQueue.Clear();
            _claimDailyCoinsQueue.Clear();
        }

        private void OnAttemptToClaimForthShield()
        {
            View.PlayerStatusStatusBar.PlayImpossibleToClaimShieldAnimation();
        }

        private void OnGiftClaimed(GiftData claimedGift, bool success)
        {
            // Results that arrive after the ribbon close are ignored entirely, including shield
            // updates.
            if (_isClosed)
                return;

            if (claimedGift == null)
                return;

            List<ValuablesAmountData> valuablesList = claimedGift.Valuables;
            // Every valuable in the gift is handled, not only the first, and types not matched
            // below have no effect.
            foreach (ValuablesAmountData valuable in valuablesList)
            {
                int valueToAdd = valuable.Amount;
                switch (valuable.Valuable)
                {
                    case GiftValuableType.Cash:
                        OnCashGiftClaimed(valueToAdd);
                        break;
                    case GiftValuableType.Spins:
                        OnSpinsGiftCaimed(valueToAdd);
                        break;
                    case GiftValuableType.SlotCoin:
                        OnDailyCoinClaimed(valueToAdd);
                        break;
                    case GiftValuableType.Shield:
                        OnShieldClaimed(valueToAdd);
                        break;
                    case GiftValuableType.Cards:
                        OnCardsPackClaimed(valueToAdd);
                        break;
                }
            }
        }

        private void OnClaimAnimationEnded(PlayerResourceType gift)
        {
            // Only cash, spins and slot-machine coin animations chain to a next amount. Other
            // resource types end here.
            switch (gift)
            {
                case PlayerResourceType.Cash:
                    PlayNextClaimCashAnimation();
                    break;
                case PlayerResourceType.Spins:
                    PlayNexClaimSpinsAnimation();
                    break;
                case PlayerResourceType.SlotMachineCoin:
                    PlayNextClaimDailyCoinAnimation();
                    break;
                default:
                    break;
            }
        }

        private void OnCashGiftClaimed(int claimedAmount)
        {
            // Example: claims of 100 then 50 while cash is idle. The 100 is queued and played at
            // once; the 50 waits and plays when the cash animation reports its end.
            _claimCashAnimationQueue.Enqueue(claimedAmount);
            if (!View.PlayerStatusStatusBar.IsPlayingCashAnimation)
            {
                PlayNextClaimCashAnimation();
            }
        }

        private void PlayNextClaimCashAnimation()
        {
            // A closed screen leaves the queue untouched; OnEnabled does not empty it, though the
            // close and disable paths do.
            if (_isClosed)
                return;

            if (_claimCashAnimationQueue.Count > 0)
            {
                int claimedAmount = _claimCashAnimationQueue.Dequeue();
                View.PlayerStatusStatusBar.PlayCashClaimed(claimedAmount);
            }
        }

        private void OnSpinsGiftCaimed(int claimedAmount)
        {
            _claimSpinsAnimationQueue.Enqueue(claimedAmount);
            if (!View.PlayerStatusStatusBar.IsPlayingSpinsAanimation)
            {
                PlayNexClaimSpinsAnimation();
            }
        }

        private void PlayNexClaimSpinsAnimation()
        {
            if (_isClosed)
                return;

            if (_claimSpinsAnimationQueue.Count > 0)
            {
                int claimedAmount = _claimSpinsAnimationQueue.Dequeue();
                View.PlayerStatusStatusBar.PlaySpinsClaimed(claimedAmount);
            }
        }

        private void OnDailyCoinClaimed(int claimedAmount)
        {
            _claimDailyCoinsQueue.Enqueue(claimedAmount);
            if (!View.PlayerStatusStatusBar.IsPlayingDailyCoinAnimation)
            {
                PlayNextClaimDailyCoinAnimation();
            }
        }

        private void PlayNextClaimDailyCoinAnimation()
        {
            if (_isClosed)
                return;

            if (_claimDailyCoinsQueue.Count > 0)
            {
                int claimedAmount = _claimDailyCoinsQueue.Dequeue();
                View.PlayerStatusStatusBar.PlayDailyCoinClaimed(claimedAmount);
            }
        }

        private void OnShieldClaimed(int claimedAmount)
        {
            // The shield count in GameManager changes only once the view's shield animation
            // invokes this callback. The sum is clamped, so 1 held plus 1 claimed sets 2, while 3
            // plus 1 stays at 3.
            View.PlayerStatusStatusBar.ShowShieldClaimed(claimedAmount, () =>
            {
                bool hasEnoughRoom =
                    claimedAmount + GameManager.Shields <= MAX_SHIELDS;
                if (hasEnoughRoom)
                {
                    GameManager.Shields += claimedAmount;
                }
                else
                {
                    GameManager.Shields = MAX_SHIELDS;
                }
            });
        }

        private void OnCardsPackClaimed(int claimedAmount)
        {
            // Pending cash, spins and coin amounts are discarded rather than played, and the
            // status bar stops immediately. claimedAmount is not used.
            ClearAnimationQueues();
            View.PlayerStatusStatusBar.ImmediateStop();
        }

        #endregion Actions

        private void SetInitialState()
        {
            // The status bar is filled from current player data before the request and again after
            // the response, once gifts have been processed.
            UpdateStatusBarInfo();
            View.SwitchToLoadingGiftsMode();
            // The new id is captured by the callback below and compared on return, since a disable
            // or a later enable bumps the field.
            int requestId = ++_giftsRequestId;
            GiftingManager.GetUserGifts(gifts =>
                                        {
                                            // Example: the id captured here is 4, but the screen
                                            // was disabled since, so the field is now 5 and this
                                            // response is dropped.
                                            if (_isClosed || requestId != _giftsRequestId)
                                                return;

                                            // Shows the empty state when there are no gifts or
                                            // every gift is invalid. A list with at least one
                                            // valid gift goes to the item path.
                                            if (gifts.IsNullOrEmpty() || gifts.TrueForAll(IsInvalidGift))
                                            {
                                                View.SwitchToHasNoGiftsMode();
                                            }
                                            else
                                            {
                                                CoroutineService.StartCoroutine(
                                                                                InstantiateGiftsItems(gifts,
                                                                                                      OnGiftsItemsCreated));
                                                // Counted over the whole returned list, invalid
                                                // gifts included.
                                                AnalyticsManager.CountNumberOfNewGifts(gifts);
                                            }

                                            UpdateStatusBarInfo();
                                        });
        }

        private bool IsInvalidGift(GiftData gift)
        {
            // A gift is invalid if it reports itself as not valid, or if it is a Player gift whose
            // sender is not found among friends. CRM and other sources only need IsValid.
            if (!gift.IsValid)
                return true;

            bool isInvalid = false;
            if (gift.Source == GiftData.SourceType.Player)
            {
                var friend = FriendsManager.GetFriendBySecretKey(gift.From.PlayerId);
                if (friend == null)
                {
                    isInvalid = true;
                }
            }
            return isInvalid;
        }

        private void OnGiftsItemsCreated()
        {
            View.SwitchToGiftsListMode();
        }

        private IEnumerator InstantiateGiftsItems(IList<GiftData> giftData, Action endCallback)
        {
            // Items are added one per frame through yield return null. Invalid gifts are logged
            // and skipped without waiting a frame, and the callback switches to list mode after
            // the last gift.
            foreach (GiftData gift in giftData)
            {
                if (IsInvalidGift(gift))
                {
                    Debugger.Log($"Can't display invalid gift for claim: {gift}", Debugger.LogLevelType.Error,
                                 LogEntryCategory.Gifting);
                    continue;
                }

                View.AddGiftItem(gift);

                yield return null;
            }

            endCallback.SafeInvoke();
        }

        /// <summary>
        /// Initialize/update top player info bar (cash, spins, daily coins and shields)
        /// </summary>
        private void UpdateStatusBarInfo()
        {
            // The slot coin count comes from the slot machine, while cash, spins and shields come
            // from the client's latest player image.
            int daillySpinsCoinAmount = SlotMachine.CoinCount;
            long latestPlayerCash = CkmClient.LatestPlayerImage.Cash;
            int latestPlayerSpins = CkmClient.LatestPlayerImage.Spins;
            int latestPlayerShields = CkmClient.LatestPlayerImage.Shields;
            View.PlayerStatusStatusBar.InitializeStatusBar(latestPlayerCash, latestPlayerSpins,
                                                           daillySpinsCoinAmount, latestPlayerShields);
        }
    }
}
