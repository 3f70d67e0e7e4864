/*
 * Drives a single claimable gift entry. On registration it fills the view from the gift that the
 * view carries. Claim clicks go to the gifting manager, and results return on the gifting bus as
 * GiftClaimed. Every entry receives that event, so the handler filters by gift id. After a
 * successful claim, card-pack gifts take their own path: a delay, then closing the top bar,
 * re-enabling claims and playing the pack effect. Other gifts simply switch to the claimed view.
 * Subscriptions are made in OnRegister and dropped in OnRemove.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Helpers;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.Utils;
using PirateKings.Facebook;
using PirateKings.Framework.Services;
using PirateKings.Game.Events;
using PirateKings.Managers.Caching;
using PirateKings.Managers.Friends;
using PirateKings.Managers.Gifting;
using PirateKings.Utils;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Gifting
{
    public class GiftForClaimMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public AudioManager SoundManager { get; set; }

        [Inject]
        public IGiftingEventBus GiftingEvents { get; set; }

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public IGiftingManager GiftingManager { get; set; }

        [Inject]
        public IPirateKingsFacebook FacebookManager { get; set; }

        [Inject]
        public GiftForClaimView View { get; set; }

        [Inject]
        public IFriendsManager FriendsManager { get; set; }

        [Inject]
        public IFileCacheManager FileCacheManager { get; set; }

        [Inject]
        public ITopWoodBar TopWoodBar { get; set; }

        private Vector2 _defaultPivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// A shield gift is refused on click when the player's current shield count equals this
        /// value, and no claim is sent.
        /// </summary>
        private const int MAX_SHIELDS_COUNT = 3;
        /// <summary>
        /// Seconds to wait after a successful card-pack claim before the panel closes and the pack
        /// effect starts.
        /// </summary>
        private const float BEFORE_CARDSPACK_CLAIM_DELAY = 2f;


        /// <summary>
        /// Read from the client's latest player image on every access rather than cached, so each
        /// click sees the current value.
        /// </summary>
        private int CurrentShieldsCount => CkmClient.LatestPlayerImage.Shields;

        public GiftForClaimMediator()
        {
        }

        #region Overrides

        public override void OnRegister()
        {
            base.OnRegister();
            // Both subscriptions happen before InitializeView, which starts the expiration timer,
            // so an expiry raised by that timer already reaches OnGiftExpired.
            SubscribeToGiftingEvents();
            SubscribeToViewEvents();
            InitializeView(View.SourceGiftData);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            UnsubscribeFromGiftingEvents();
            UnsibscribeFromViewEvents();
        }

        #endregion Overrides

        #region Subscriptions

        private void SubscribeToGiftingEvents()
        {
            // Removing before adding keeps a repeated subscribe from attaching the handler twice,
            // which would run OnGiftClaimed twice per event.
            GiftingEvents.GiftClaimed -= OnGiftClaimed;
            GiftingEvents.GiftClaimed += OnGiftClaimed;
        }

        private void UnsubscribeFromGiftingEvents()
        {
            GiftingEvents.GiftClaimed -= OnGiftClaimed;
        }

        private void SubscribeToViewEvents()
        {
            View.ClaimClicked -= OnClaimClicked;
            View.ClaimClicked += OnClaimClicked;

            View.GiftExpired -= OnGiftExpired;
            View.GiftExpired += OnGiftExpired;
        }

        private void UnsibscribeFromViewEvents()
        {
            View.ClaimClicked -= OnClaimClicked;
            View.GiftExpired -= OnGiftExpired;
        }

        #endregion Subscriptions

        /// <summary>
        /// Initializes the item view according to the gift type
        /// </summary>
        /// <param name="gift"> the gift item contains gift info </param>
        private void InitializeView(GiftData gift)
        {
            // Expects at least one valuable. Only the first one drives the background, icon, font
            // and amount, and an empty list would throw on this index.
            ValuablesAmountData valuables = gift.Valuables[0];
            SetSenderName(gift);
            View.SetStatus(gift.Status);
            View.SetBackgroundColor(valuables.Valuable);
            View.SetValuableIcon(valuables.Valuable);
            View.SetValuableFontAndMaterial(valuables.Valuable);
            // Cash amounts go through the shared cash formatter. Every other valuable shows the
            // plain integer, so 5 spins display as "5".
            if (valuables.Valuable == GiftValuableType.Cash)
            {
                View.SetAmount(CashAmountFormatHelper.GetStringForAmountKM (valuables.Amount));
            }
            else
            {
                View.SetAmount (valuables.Amount.ToString ());
            }

            SetProfilePicture (gift);
            // The view counts down from the gift's remaining seconds and raises GiftExpired, which
            // switches the entry to its expired look.
            View.StartExpirationTimer(gift.ExpiresInSecs);
            // Clears the manager state that ClaimGift later reads through CardsPackIsClaimed. This
            // runs for every entry that is initialised, whatever its gift type.
            GiftingManager.ResetCardsClaimedState();
        }

        private void SetSenderName(GiftData gift)
        {
            string sourceName;
            // Player gifts take the friend's name, CRM gifts take the campaign name, and any other
            // source uses the gift's own sender name.
            switch (gift.Source)
            {
                case GiftData.SourceType.Player:
                    // Requires the sender to be a known friend, because Name is read from the
                    // lookup result without a null check.
                    var friend = FriendsManager.GetFriendBySecretKey(gift.From.PlayerId);
                    sourceName = friend.Name;
                    break;
                case GiftData.SourceType.CRM:
                    sourceName = gift.GetCampaignName();
                    break;
                default:
                    sourceName = gift.GetSenderName();
                    break;
            }
            View.SetSenderName(sourceName);
        }

        private void SetProfilePicture(GiftData gift)
        {
            // The campaign icon loads asynchronously and arrives later through SetCampaignIcon.
            // SetSourcePicture runs immediately either way, and a Player gift then also requests
            // the friend's picture asynchronously.
            if (gift.Source == GiftData.SourceType.CRM
                && !string.IsNullOrEmpty(gift.CampaignIconUrl))
            {
                LoadCampaignIcon(gift);
            }
            View.SetSourcePicture(gift);
            if (gift.Source == GiftData.SourceType.Player)
            {
                SetFriendPicture(gift.From);
            }
        }

        private void SetFriendPicture(GiftPlayer player)
        {
            SimplePlayer friend = FriendsManager.GetFriendBySecretKey(player.PlayerId);

            // Promise chain: the profile data is fetched from the friend's Facebook id and avatar,
            // its sprite is taken, and the view receives the sprite when it resolves.
            ProfileImageHelper
                .GetProfileImage(friend.FBID.ToString(), friend.PirateAvatar)
                .Then(profileImageData => profileImageData.ProfileImage)
                .Then(sprite => { View.SetFriendPicture(sprite); });
        }

        private void LoadCampaignIcon(GiftData gift)
        {
            // GetTexture is an enumerator, so the fetch only runs once it is started on the
            // coroutine service. Initialisation does not wait for it.
            CoroutineService.StartCoroutine(
                FileCacheManager.GetTexture(
                    gift.CampaignIconUrl, 
                    (texture, success) =>
                    {
                        // When the fetch fails, nothing is set and the entry keeps the picture
                        // that SetSourcePicture gave it.
                        if (!success)
                            return;

                        // The sprite spans the whole texture with a centred pivot. For example, a
                        // 128x128 texture gives rect (0,0,128,128) and pivot (0.5,0.5).
                        var rect = new Rect(0, 0, texture.width, texture.height);
                        var pivot = new Vector2(0.5f, 0.5f);
                        var sprite = Sprite.Create(texture, rect, pivot);
                        View.SetCampaignIcon(sprite);
                    }));
        }

        private void OnClaimClicked()
        {
            GiftData currentGiftData = View.SourceGiftData;
            ValuablesAmountData valuables = currentGiftData.Valuables[0];

            // At the cap the claim is not sent and the attempt is reported on the gifting bus
            // instead. With 3 shields a shield gift stops here, while with 2 it goes on to
            // ClaimGift.
            if (valuables.Valuable == GiftValuableType.Shield && CurrentShieldsCount == MAX_SHIELDS_COUNT)
            {
                GiftingEvents.ReportAttempToClaimForthShield();
                return;
            }

            ClaimGift(currentGiftData.GiftId);
        }

        private void OnGiftClaimed(GiftData gift, bool success)
        {
            // GiftClaimed is shared by every entry, so a null gift or another entry's gift id is
            // ignored.
            if (gift == null)
                return;

            if (!gift.GiftId.Equals(View.SourceGiftData.GiftId))
                return;

            // A failed claim does nothing here, so the entry stays in whatever state ClaimGift put
            // it in.
            if (success)
            {
                if (gift.Valuables[0].Valuable == GiftValuableType.Cards)
                {
                    // Card packs never switch this entry to the claimed view. Instead, after the
                    // 2-second wait the panel closes and the pack flow starts.
                    CoroutineService.WaitFor(BEFORE_CARDSPACK_CLAIM_DELAY).Then(() => HandleCardsPackClaimed());
                }
                else
                {
                    View.SwitchToClaimedView();
                }
            }
        }

        private void HandleCardsPackClaimed()
        {
            // The order is: close the top bar, let the manager accept claims again, then play the
            // card-pack effect.
            CloseGiftPanel();
            GiftingManager.AllowClaimingGifts();
            StartOpenPackFlow();
        }

        private void StartOpenPackFlow()
        {
            OpenCardPackUtil.TryPlayShowCardPackFx();
        }

        private void ClaimGift(string giftId)
        {
            SoundManager.PlayFX(AudioManager.SoundFXType.UIClick);
            // The waiting view is shown only while CardsPackIsClaimed is false, but the claim
            // request goes to the manager in both cases.
            if (!GiftingManager.CardsPackIsClaimed)
            {
                View.SwitchToWaitingForClaimView();
            }
            GiftingManager.ClaimGift(giftId);
        }

        private void CloseGiftPanel()
        {
            // Close returns an enumerator that does nothing until it is started, which is why it
            // goes through StartCoroutine.
            CoroutineService.StartCoroutine(TopWoodBar.Close("CardsPackClaimed"));
        }

        private void OnGiftExpired()
        {
            View.SwitchToExpiredView();
        }
    }
}
