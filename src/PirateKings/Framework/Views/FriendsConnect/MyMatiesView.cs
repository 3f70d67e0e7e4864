/*
 * Wraps each friend in view data and sorts it with the view data's comparer. It fills the list
 * with a selector for the player's name and shows the count. The list's right button is passed on
 * as RemoveFriendClicked.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.Views.FriendsConnect
{
    /// <summary>
    /// The friends tab: the player's friends by name, each with a remove button, and their count.
    /// </summary>
    public class MyMatiesView : View
    {
        [SerializeField] private MyMatiesListView _friendsList;
        [SerializeField] private TextMeshProUGUI _friendsCountText;

        public event Action<MyMatiesViewData> RemoveFriendClicked;

        protected override void Awake()
        {
            base.Awake();
            _friendsList.RightButtonClicked += viewData => RemoveFriendClicked.SafeInvoke(viewData);
        }

        public void SetFriends(ICollection<SimplePlayer> friends)
        {
            var viewData = new List<MyMatiesViewData>();
            foreach (SimplePlayer friend in friends)
            {
                viewData.Add(new MyMatiesViewData(friend));
            }
            // Sorted before Init, so the list shows rows in the comparer's order.
            viewData.Sort(new MyMatiesViewData.MyMatiesViewDataComparer());

            _friendsList.Init(viewData, data => data.SimplePlayer.Name);
            // Counts the wrapped entries, which equals the number of friends; an empty collection
            // shows "0".
            _friendsCountText.text = viewData.Count.ToString();
        }
    }
}
