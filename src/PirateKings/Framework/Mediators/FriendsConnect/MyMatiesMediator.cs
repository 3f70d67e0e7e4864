/*
 * Renders FriendsManager.Friends into the view on each enable. The view's remove click opens the
 * remove-friend popup with that row's data. The confirmation comes back through the
 * friends-connector event bus, not the view, and the list is then read again from FriendsManager.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Game.Events;
using PirateKings.Managers.Friends;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators.FriendsConnect
{
    /// <summary>
    /// Shows the friends each time the tab opens; a remove asks for confirmation in the
    /// remove-friend popup, and the list is shown again once the removal is confirmed.
    /// </summary>
    public class MyMatiesMediator : Mediator
    {
        [Inject] public MyMatiesView View { get; set; }
        [Inject] public IFriendsManager FriendsManager { get; set; }
        [Inject] public IFriendsConnectorEventBus FriendsConnectorEventBus { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }

        public override void OnEnabled()
        {
            View.SetFriends(FriendsManager.Friends);
            View.RemoveFriendClicked += OnRemoveFriendClicked;
            FriendsConnectorEventBus.RemovePlayerConfirmedClicked += OnRemovePlayerConfirmed;
        }

        /// <summary>
        /// Both handlers are detached here, matching OnEnabled, so re-enabling the tab does not
        /// attach them twice and a disabled tab does not redraw on confirmation.
        /// </summary>
        public override void OnDisabled()
        {
            View.RemoveFriendClicked -= OnRemoveFriendClicked;
            FriendsConnectorEventBus.RemovePlayerConfirmedClicked -= OnRemovePlayerConfirmed;
        }

        private void OnRemoveFriendClicked(MyMatiesViewData viewData)
        {
            PopupManager.ShowPopup(PopupNamesType.RemoveFriend, new RemoveFriendPopupData(viewData));
        }

        /// <summary>
        /// The confirmed row's data is not used; the whole list is re-read from FriendsManager.
        /// </summary>
        private void OnRemovePlayerConfirmed(MyMatiesViewData viewData)
        {
            View.SetFriends(FriendsManager.Friends);
        }
    }
}
