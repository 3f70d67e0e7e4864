/*
 * ShowMode keeps exactly one of the three mode objects active. AddGiftItem clones the row template
 * for each gift and tracks the clones, so ClearGiftData destroys only those clones. Close only
 * fires the animator trigger.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Assets.Scripts.Framework.Views.Player;
using strange.extensions.mediation.impl;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Views.Gifting
{
    /// <summary>
    /// The claim-gifts screen: loading, no gifts, or the list of gifts (one row each, made from the
    /// inactive row template so that the row has its gift before it registers), above the
    /// player's status bar.
    /// </summary>
    public class ClaimGiftsView : View
    {
        private const string CLOSE_TRIGGER = "Close";

        [SerializeField] private Animator _animator;
        [SerializeField] private GameObject _loadingGifts;
        [SerializeField] private GameObject _noGifts;
        [SerializeField] private GameObject _giftsList;
        [SerializeField] private Transform _giftsContent;
        [SerializeField] private GameObject _giftItemPrefab;
        [SerializeField] private PlayerResourcesStatusBarView _playerStatusStatusBar;

        /// <summary>
        /// Only clones are tracked, so clearing never destroys the template.
        /// </summary>
        private readonly List<GameObject> _giftItems = new List<GameObject>();

        public PlayerResourcesStatusBarView PlayerStatusStatusBar
        {
            get { return _playerStatusStatusBar; }
        }

        public void SwitchToLoadingGiftsMode()
        {
            ShowMode(_loadingGifts);
        }

        public void SwitchToHasNoGiftsMode()
        {
            ShowMode(_noGifts);
        }

        public void SwitchToGiftsListMode()
        {
            ShowMode(_giftsList);
        }

        public void AddGiftItem(GiftData gift)
        {
            // The clone copies the template's inactive state, so it stays inactive until SetActive
            // below.
            GameObject item = Instantiate(_giftItemPrefab, _giftsContent);
            item.GetComponent<GiftForClaimView>().SourceGiftData = gift;
            item.SetActive(true);
            _giftItems.Add(item);
        }

        public void ClearGiftData()
        {
            foreach (GameObject item in _giftItems)
            {
                // Destroy takes effect at the end of the frame, so the rows stay until then.
                Destroy(item);
            }
            _giftItems.Clear();
        }

        public void Close()
        {
            _animator.TrySetTrigger(CLOSE_TRIGGER);
        }

        private void ShowMode(GameObject mode)
        {
            // Passing any other object hides all three modes.
            _loadingGifts.SetActive(mode == _loadingGifts);
            _noGifts.SetActive(mode == _noGifts);
            _giftsList.SetActive(mode == _giftsList);
        }
    }
}
