/*
 * Wraps each friend request's player in view data, keeping the given order. It hands the list to
 * the list view with a selector for the player's name. The list's left and right buttons are
 * passed on as approve and decline.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Views.FriendsConnect
{
    /// <summary>
    /// The requests tab: each player who asked to be a friend, with approve and decline buttons.
    /// </summary>
    public class MatiesRequestsView : View
    {
        [SerializeField] private MatiesRequestsListView _requestsList;

        public event Action<MatiesRequestViewData> ApproveClicked;
        public event Action<MatiesRequestViewData> DeclineClicked;

        protected override void Awake()
        {
            base.Awake();
            // Left means approve and right means decline.
            _requestsList.LeftButtonClicked += viewData => ApproveClicked.SafeInvoke(viewData);
            _requestsList.RightButtonClicked += viewData => DeclineClicked.SafeInvoke(viewData);
        }

        public void SetRequests(ICollection<FriendRequest> requests)
        {
            var viewData = new List<MatiesRequestViewData>();
            foreach (FriendRequest request in requests)
            {
                // Only the requesting player is kept in the view data.
                viewData.Add(new MatiesRequestViewData(request.Player));
            }

            _requestsList.Init(viewData, data => data.SimplePlayer.Name);
        }
    }
}
