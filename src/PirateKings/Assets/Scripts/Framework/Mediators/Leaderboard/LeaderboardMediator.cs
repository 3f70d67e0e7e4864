/*
 * Listens to the top wood bar rather than to its own view's lifetime. Opening on leaderboard
 * content logs the open and draws the friends list, and the bar's two buttons switch lists while
 * it is shown. Closing a shown leaderboard logs the player's positions and whether both lists were
 * viewed. _isShown ties the button and close handling to an open leaderboard.
 */
using PirateKings.Assets.Scripts.Framework.Views.Leaderboard;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Leaderboard;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Framework.Services;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Leaderboard
{
    /// <summary>
    /// Fills the leaderboard when the top wood bar opens on it: friends first, the global board on
    /// the left button and the friends board on the right one. Opening and closing are logged.
    /// </summary>
    public class LeaderboardMediator : Mediator
    {
        /// <summary>
        /// Only index 0 picks the global list; any other index picks friends.
        /// </summary>
        private const int GLOBAL_BUTTON_INDEX = 0;
        private const int FRIENDS_BUTTON_INDEX = 1;

        [Inject] public LeaderboardView View { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }
        [Inject] public LeaderboardDataManager LeaderboardDataManager { get; set; }
        [Inject] public ICoroutineService CoroutineService { get; set; }

        private LeaderBoardType _shownType = LeaderBoardType.Friends;
        private bool _isShown;
        /// <summary>
        /// Reset on each open and latched true by the first switch to the other list.
        /// </summary>
        private bool _hasSeenBothLists;

        public override void OnRegister()
        {
            View.LeaderBoardItemClicked += OnLeaderBoardItemClicked;
            View.CloseButtonClicked += OnCloseButtonClicked;
            TopWoodBar.ViewStateChanged += OnTopWoodBarViewStateChanged;
            TopWoodBar.WoodbarButtonClicked += OnWoodbarButtonClicked;
        }

        public override void OnRemove()
        {
            View.LeaderBoardItemClicked -= OnLeaderBoardItemClicked;
            View.CloseButtonClicked -= OnCloseButtonClicked;
            TopWoodBar.ViewStateChanged -= OnTopWoodBarViewStateChanged;
            TopWoodBar.WoodbarButtonClicked -= OnWoodbarButtonClicked;
        }

        private void OnTopWoodBarViewStateChanged(TopWoodBarViewState state)
        {
            if (state == TopWoodBarViewState.Open && TopWoodBar.LastContentType == TopWoodBarContentType.Leaderboard)
            {
                _isShown = true;
                // Reset here so a previous session's switching does not carry into this close log.
                _hasSeenBothLists = false;
                AnalyticsManager.LogLeaderboardOpen();
                ShowList(LeaderBoardType.Friends);
            }
            else if (state == TopWoodBarViewState.Closed && _isShown)
            {
                // Only a close that follows a leaderboard open is logged, because _isShown is set
                // only on that path.
                _isShown = false;
                LeaderboardData data = LeaderboardDataManager.LeaderboardData;
                LeaderboardPosition position = data == null ? null : data.LeaderboardPosition;
                // Missing data or a missing position is logged as -1 for both places.
                AnalyticsManager.LogLeaderboardClose(position == null ? -1 : position.GlobalPosition, position == null ? -1 : position.FriendsPosition, _hasSeenBothLists);
            }
        }

        private void OnWoodbarButtonClicked(int buttonIndex)
        {
            if (!_isShown)
            {
                return;
            }

            LeaderBoardType type = buttonIndex == GLOBAL_BUTTON_INDEX ? LeaderBoardType.Global : LeaderBoardType.Friends;
            // Any click that picks the list not currently shown marks both as seen, for example
            // friends then global. Clicking the list already shown changes nothing.
            _hasSeenBothLists |= type != _shownType;
            ShowList(type);
        }

        /// <summary>
        /// The list is drawn from the data held, after a fetch when there is none yet.
        /// </summary>
        private void ShowList(LeaderBoardType type)
        {
            _shownType = type;
            TopWoodBar.SetToggleButton(GLOBAL_BUTTON_INDEX, type == LeaderBoardType.Global);
            TopWoodBar.SetToggleButton(FRIENDS_BUTTON_INDEX, type == LeaderBoardType.Friends);
            // The callback ignores its data argument and reads _shownType when it runs. If the
            // player switches lists before a fetch returns, the latest choice is drawn.
            LeaderboardDataManager.GetLeaderboardData(data => View.SetLeaderBoard(_shownType), false);
        }

        private void OnLeaderBoardItemClicked(SimplePlayer player, int index)
        {
            AnalyticsManager.LogLeaderboardViewIsland(player, index);
        }

        private void OnCloseButtonClicked()
        {
            // TopWoodBar.Close yields an enumerator, so it is run on the coroutine service. The
            // Closed state that follows leads to the close log above.
            CoroutineService.StartCoroutine(TopWoodBar.Close("CloseButton"));
        }
    }
}
