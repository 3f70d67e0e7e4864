/*
 * Builds the list as the friends tab does, by wrapping, sorting with the same comparer and filling
 * with a name selector. The list's right button is passed on as SendShieldClicked with the wrapped
 * player taken out.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Framework.Views.FriendsConnect;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// The fourth-shield tab: the player's friends, each with a button to send them a shield.
    /// </summary>
    public class SendFourthShieldTabView : View
    {
        [SerializeField] private MyMatiesListView _friendsList;

        public event Action<SimplePlayer> SendShieldClicked;

        protected override void Awake()
        {
            base.Awake();
            // Unwraps the row's data so listeners get the SimplePlayer itself.
            _friendsList.RightButtonClicked += viewData => SendShieldClicked.SafeInvoke(viewData.SimplePlayer);
        }

        public void SetFriends(ICollection<SimplePlayer> friends)
        {
            var viewData = new List<MyMatiesViewData>();
            foreach (SimplePlayer friend in friends)
            {
                viewData.Add(new MyMatiesViewData(friend));
            }
            // Same order as the friends tab, since the same comparer is used.
            viewData.Sort(new MyMatiesViewData.MyMatiesViewDataComparer());
            _friendsList.Init(viewData, data => data.SimplePlayer.Name);
        }
    }
}
