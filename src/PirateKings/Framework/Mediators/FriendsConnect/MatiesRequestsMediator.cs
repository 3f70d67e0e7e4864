/*
 * Enabling subscribes to the view's approve and decline events and fetches the requests. Each
 * answer triggers a new fetch, so the list always comes from the manager and is never edited
 * locally. Disabling removes both handlers.
 */
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Managers.Friends;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators.FriendsConnect
{
    /// <summary>
    /// Loads the friend requests each time the tab opens; approve or decline answers one and the
    /// requests are loaded again.
    /// </summary>
    public class MatiesRequestsMediator : Mediator
    {
        [Inject] public MatiesRequestsView View { get; set; }
        [Inject] public IFriendsManager FriendsManager { get; set; }

        public override void OnEnabled()
        {
            View.ApproveClicked += OnApproveClicked;
            View.DeclineClicked += OnDeclineClicked;
            LoadRequests();
        }

        public override void OnDisabled()
        {
            View.ApproveClicked -= OnApproveClicked;
            View.DeclineClicked -= OnDeclineClicked;
        }

        private void LoadRequests()
        {
            // The view's SetRequests method is passed as the callback, so the fetched requests go
            // straight to the view and the mediator keeps no copy.
            FriendsManager.GetFriendRequests(View.SetRequests);
        }

        private void OnApproveClicked(MatiesRequestViewData viewData)
        {
            // The success flag is ignored. The list is fetched again whether or not the approval
            // went through, so a failed answer simply leaves that request in the new list.
            FriendsManager.ApproveFriendRequest(viewData.SimplePlayer, success => LoadRequests());
        }

        private void OnDeclineClicked(MatiesRequestViewData viewData)
        {
            // Decline needs only the player's SecretKey, while approve passes the whole
            // SimplePlayer.
            FriendsManager.DeclineFriendRequest(viewData.SimplePlayer.SecretKey, success => LoadRequests());
        }
    }
}
