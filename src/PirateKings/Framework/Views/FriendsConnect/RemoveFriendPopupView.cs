/*
 * Shows the name from the given view data and passes the two buttons on as events. The view keeps
 * no reference to the friend, so whoever handles YesButtonClicked must hold on to the view data it
 * passed in.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.FriendsConnect
{
    /// <summary>
    /// Asks the player to confirm removing a friend, showing the friend's name.
    /// </summary>
    public class RemoveFriendPopupView : View
    {
        [SerializeField] private TextMeshProUGUI _friendNameText;
        [SerializeField] private Button _yesButton;
        [SerializeField] private Button _cancelButton;

        public event Action YesButtonClicked;
        public event Action CancelButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // Each button raises its own event; the popup doesn't close itself.
            _yesButton.onClick.AddListener(() => YesButtonClicked.SafeInvoke());
            _cancelButton.onClick.AddListener(() => CancelButtonClicked.SafeInvoke());
        }

        public void InitializeView(MyMatiesViewData viewData)
        {
            _friendNameText.text = viewData.SimplePlayer.Name;
        }
    }
}
