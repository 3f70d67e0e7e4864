/*
 * Draws one gift row for the claim list. The caller sets the status badge, the look for the gift's
 * valuable, the amount, the sender, and either the friend picture or the campaign icon. It may
 * also start an expiry countdown. The row can then switch to claimed, waiting for claim or
 * expired, each of which hides the claim button and stops the countdown. The countdown itself only
 * raises GiftExpired at zero, leaving the switch to the expired state to its listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.Views.Gifting
{
    /// <summary>
    /// One gift of the claim list: its valuable, amount, sender and time left, with a claim button;
    /// once claimed, waiting or expired it shows that state instead. SourceGiftData is set before
    /// the row is activated.
    /// </summary>
    public class GiftForClaimView : View
    {
        /// <summary>
        /// How a gift of one valuable looks.
        /// </summary>
        [Serializable]
        public class ValuableLook
        {
            /// <summary>
            /// The valuable this look applies to; FindLook matches on it.
            /// </summary>
            public GiftValuableType Valuable;
            public Color BackgroundColor;
            public Sprite Icon;
            public Material FontMaterial;
        }

        [SerializeField] private Button _claimButton;
        [SerializeField] private Image _background;
        [SerializeField] private Image _valuableIcon;
        [SerializeField] private TextMeshProUGUI _amountText;
        [SerializeField] private TextMeshProUGUI _senderNameText;
        [SerializeField] private TextMeshProUGUI _expirationText;
        [SerializeField] private GameObject _newBadge;
        [SerializeField] private Image _friendPicture;
        [SerializeField] private Image _campaignIcon;
        [SerializeField] private GameObject _claimedView;
        [SerializeField] private GameObject _waitingForClaimView;
        [SerializeField] private GameObject _expiredView;
        /// <summary>
        /// Looks are matched by valuable; a valuable with no entry leaves the background, icon and
        /// font as they are.
        /// </summary>
        [SerializeField] private List<ValuableLook> _valuableLooks;

        public event Action ClaimClicked;
        public event Action GiftExpired;

        /// <summary>
        /// Not read here; it holds the gift the row was set up from.
        /// </summary>
        public GiftData SourceGiftData { get; set; }

        protected override void Awake()
        {
            base.Awake();
            _claimButton.onClick.AddListener(() => ClaimClicked.SafeInvoke());
        }

        public void SetStatus(GiftData.StatusType status)
        {
            // Only the New status shows the badge; every other status hides it.
            _newBadge.SetActive(status == GiftData.StatusType.New);
        }

        public void SetBackgroundColor(GiftValuableType valuable)
        {
            ValuableLook look = FindLook(valuable);
            if (look != null)
            {
                _background.color = look.BackgroundColor;
            }
        }

        public void SetValuableIcon(GiftValuableType valuable)
        {
            ValuableLook look = FindLook(valuable);
            if (look != null)
            {
                _valuableIcon.sprite = look.Icon;
            }
        }

        public void SetValuableFontAndMaterial(GiftValuableType valuable)
        {
            ValuableLook look = FindLook(valuable);
            if (look != null)
            {
                _amountText.fontMaterial = look.FontMaterial;
            }
        }

        public void SetAmount(string amount)
        {
            _amountText.text = amount;
        }

        public void SetSenderName(string senderName)
        {
            _senderNameText.text = senderName;
        }

        /// <summary>
        /// A friend's gift shows the friend's picture, any other gift its campaign icon.
        /// </summary>
        public void SetSourcePicture(GiftData gift)
        {
            // Only player gifts show the friend picture; every other source shows the campaign
            // icon.
            bool isFromPlayer = gift.Source == GiftData.SourceType.Player;
            _friendPicture.gameObject.SetActive(isFromPlayer);
            _campaignIcon.gameObject.SetActive(!isFromPlayer);
        }

        public void SetFriendPicture(Sprite picture)
        {
            _friendPicture.sprite = picture;
        }

        public void SetCampaignIcon(Sprite icon)
        {
            _campaignIcon.sprite = icon;
        }

        public void StartExpirationTimer(int secondsLeft)
        {
            // The StopAllCoroutines call in ShowState is what ends a running countdown.
            StartCoroutine(CountDown(secondsLeft));
        }

        public void SwitchToClaimedView()
        {
            ShowState(_claimedView);
        }

        public void SwitchToWaitingForClaimView()
        {
            ShowState(_waitingForClaimView);
        }

        public void SwitchToExpiredView()
        {
            ShowState(_expiredView);
        }

        private void ShowState(GameObject state)
        {
            // Stops the countdown, so a row already switched to a state never raises GiftExpired
            // afterwards.
            StopAllCoroutines();
            _claimButton.gameObject.SetActive(false);
            // Exactly one state object stays active: the one passed in.
            _claimedView.SetActive(state == _claimedView);
            _waitingForClaimView.SetActive(state == _waitingForClaimView);
            _expiredView.SetActive(state == _expiredView);
        }

        private IEnumerator CountDown(int secondsLeft)
        {
            while (secondsLeft > 0)
            {
                // TimeSpan prints hours, minutes and seconds, and days once past 24 hours: 3725
                // seconds shows 01:02:05.
                _expirationText.text = TimeSpan.FromSeconds(secondsLeft).ToString();
                yield return new WaitForSeconds(1f);
                // For 3 seconds the text reads 00:00:03, 00:00:02 and 00:00:01, a second each; 0
                // or less skips the loop and expires at once.
                secondsLeft--;
            }
            _expirationText.text = string.Empty;
            GiftExpired.SafeInvoke();
        }

        private ValuableLook FindLook(GiftValuableType valuable)
        {
            // List.Find returns the first look with this valuable, or null when none matches.
            return _valuableLooks.Find(look => look.Valuable == valuable);
        }
    }
}
